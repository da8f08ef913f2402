/*
 * Checks that colours the user sets on the bar and its categories outlast style and ambient
 * changes, and checks how ColorButton derives its shades and paints a bevelled face. The first
 * test runs a hosted bar and reads pixels from Host.Snapshot. The other two test ColorButton
 * directly. Distinct gives every colour role its own value, and Column reads back one pixel
 * column, so each painted row can be traced to the role that drew it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DravoTec.WinForms.CategBar;
using DravoTec.WinForms.Internal;
using Xunit;

namespace CategoryBar.Tests
{
	/// <summary>
	/// Job 8: the bar's and the categories' colours.
	/// </summary>
	public class ColorTests
	{
		[Fact]
		public void UserColoursSurviveAStyleChangeAndAnAmbientChange()
		{
			// Both style switches and both ambient changes happen inside the host, after the user
			// colours are set, so the asserts show the later changes did not overwrite them.
			var bar = new DravoTec.WinForms.CategBar.CategoryBar();
			Host.AddList(bar, "A", 1);
			Host.AddList(bar, "B", 1);
			using (var host = new Host(bar))
			{
				bar.Colors.Face = Color.Red;
				bar.Colors.Inside = Color.Green;
				bar.Categories[1].Colors.Face = Color.Blue;
				bar.Style = CategoryBarStyle.Standard;
				// Text was never set, so it takes the container's new ForeColor, while Face and
				// Inside keep the user's values.
				host.ForeColor = Color.Yellow;
				host.BackColor = Color.Navy;
				Assert.Equal(Color.Red, bar.Colors.Face);
				Assert.Equal(Color.Green, bar.Colors.Inside);
				// A colour the user did not set follows the container
				Assert.Equal(Color.Yellow, bar.Colors.Text);
				bar.Style = CategoryBarStyle.WinXP;
				Assert.Equal(Color.Red, bar.Colors.Face);
				Assert.Equal(Color.Green, bar.Colors.Inside);
				using (Bitmap bmp = host.Snapshot())
				{
					// Twelve pixels in from the right edge and 20 below category 1's header top
					// lies on its header, which must show that category's own blue face rather
					// than the bar's red.
					Assert.Equal(Color.Blue.ToArgb(), bmp.GetPixel(bar.PaintRectangle.Width - 12, bar.Categories[1].HeaderTop + 20).ToArgb());
					// A point three pixels inside the bottom-right corner of category 0's bounds
					// lies in its open panel, painted with the bar's Inside colour.
					Assert.Equal(Color.Green.ToArgb(), bmp.GetPixel(bar.Categories[0].Bounds.Right - 3, bar.Categories[0].Bounds.Bottom - 3).ToArgb());
				}
			}
		}

		[Fact]
		public void SetColorVariationsDerivesTheShadesAndKeepsTheFace()
		{
			// Dark is set to black first, so the assert on Dark shows that SetColorVariations
			// replaces a shade that was already set.
			var colors = new ColorButton();
			colors.Dark = Color.Black;
			colors.SetColorVariations(Color.FromArgb(200, 100, 0));
			// Each shade is a fixed fraction of every channel of (200, 100, 0): 7/8 gives 175 and
			// 87.5, expected as 88; 3/4 gives 150 and 75; 9/8 gives 225 and 112.5, expected as
			// 112; 5/4 gives 250 and 125.
			Assert.Equal(Color.FromArgb(175, 88, 0), colors.Dark);
			Assert.Equal(Color.FromArgb(150, 75, 0), colors.darkerColor);
			Assert.Equal(Color.FromArgb(225, 112, 0), colors.Light);
			Assert.Equal(Color.FromArgb(250, 125, 0), colors.lighterColor);
			// The face counts as the user's, the shades do not
			Assert.Equal(CategoryVisualEffects.Plain, colors.Flags);
		}

		/// <summary>
		/// Gives each colour role its own near-black value, so a read pixel shows which role
		/// painted it.
		/// </summary>
		static ColorButton Distinct()
		{
			var c = new ColorButton();
			c.faceColor = Color.FromArgb(1, 1, 1);
			c.activeFaceColor = Color.FromArgb(2, 2, 2);
			c.lightColor = Color.FromArgb(3, 3, 3);
			c.darkColor = Color.FromArgb(4, 4, 4);
			c.darkerColor = Color.FromArgb(5, 5, 5);
			return c;
		}

		/// <summary>
		/// Passing each pixel through ToArgb and back gives unnamed colours, so Assert.Equal
		/// compares them with the FromArgb values from Distinct by ARGB value alone.
		/// </summary>
		static Color[] Column(Bitmap bmp, int x)
		{
			var c = new Color[bmp.Height];
			for (int y = 0; y < c.Length; ++y)
				c[y] = Color.FromArgb(bmp.GetPixel(x, y).ToArgb());
			return c;
		}

		[Fact]
		public void PaintButtonFaceDrawsOneBevelPerEdgePassAndFills()
		{
			ColorButton c = Distinct();
			using (var bmp = new Bitmap(12, 12))
			{
				Rectangle r = new Rectangle(0, 0, 12, 12);
				using (var gx = new GraphicsEx(Graphics.FromImage(bmp)))
				{
					gx.Graphics.Clear(Color.White);
					c.PaintButtonFace(gx, ref r, CategoryEdgeFlags.Left | CategoryEdgeFlags.Top | CategoryEdgeFlags.Right | CategoryEdgeFlags.Bottom,
						CategoryPartMask.Pressed | CategoryPartMask.Selected2 | CategoryPartMask.Active2 | CategoryPartMask.Border);
				}
				// All four edges: a raised bevel, then an inner pass as for left and right alone
				Color[] col = Column(bmp, 6);
				Assert.Equal(new[] { c.lightColor, c.faceColor, c.darkColor, Color.FromArgb(0, 0, 0) }, new[] { col[0], col[1], col[2], col[3] });
				Assert.Equal(new[] { c.faceColor, c.lightColor, c.darkColor, c.darkerColor }, new[] { col[8], col[9], col[10], col[11] });
				Assert.Equal(c.activeFaceColor, col[5]);
				// The rectangle is passed by ref and comes back shrunk by 4 pixels on every edge,
				// leaving the inner 4x4 area for the caller.
				Assert.Equal(new Rectangle(4, 4, 4, 4), r);
			}
			using (var bmp = new Bitmap(12, 12))
			{
				Rectangle r = new Rectangle(0, 0, 12, 12);
				using (var gx = new GraphicsEx(Graphics.FromImage(bmp)))
				{
					gx.Graphics.Clear(Color.White);
					// Without Pressed no line is drawn, yet the fill leaves room for the edge
					c.PaintButtonFace(gx, ref r, CategoryEdgeFlags.Bottom, CategoryPartMask.Selected2);
				}
				Color[] col = Column(bmp, 6);
				Assert.Equal(Color.White.ToArgb(), col[0].ToArgb());
				Assert.Equal(c.faceColor, col[1]);
				// With only Bottom and no Pressed, the rectangle comes back unchanged, unlike the
				// 4-pixel inset in the case above.
				Assert.Equal(new Rectangle(0, 0, 12, 12), r);
			}
		}
	}
}
