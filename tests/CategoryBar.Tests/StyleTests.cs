/*
 * Checks what the WinXP, Standard and Round styles paint, and what a style change sets and puts
 * back. The tests compare fonts, gaps, borders and item height, and they read pixels from
 * Host.Snapshot or from the screen after the mouse handlers run. Each test ends by switching back
 * to WinXP and checking that values changed by the other style are put back while the user's
 * colours remain.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DravoTec.WinForms.CategBar;
using DravoTec.WinForms.Internal;
using Xunit;

namespace CategoryBar.Tests
{
	/// <summary>
	/// Job 3: the Standard and WinXP styles, and what a style change puts back.
	/// </summary>
	public class StyleTests
	{
		/// <summary>
		/// The colour expected at the centre of the header icon taken from ImageBig.
		/// </summary>
		static readonly Color IconColor = Color.FromArgb(70, 110, 170);

		[Fact]
		public void WinXPAndStandardPaintTheirLookAndAStyleChangePutsBackWhatThePainterChanged()
		{
			var bar = new DravoTec.WinForms.CategBar.CategoryBar();
			Host.AddList(bar, "A", 2);
			Host.AddList(bar, "B", 2);
			Category b = bar.Categories[1];
			b.Picture = 0;
			using (var host = new Host(bar))
			{
				// WinXP: bold titles, the header's icon from ImageBig, hot tracking
				Assert.True(bar.TitleFont.Bold);
				Assert.Equal(new Rectangle(8, 1, 8, 8), bar.BorderGaps);
				using (Bitmap bmp = host.Snapshot())
					Assert.Equal(IconColor.ToArgb(), bmp.GetPixel(8 + 3 + 16, b.HeaderTop + 16).ToArgb());
				// This point lies on category B's header near the right edge. Its screen colour
				// must change once the mouse moves over it.
				int x = bar.PaintRectangle.Width - 12, y = b.HeaderTop + 20;
				Color normal = host.ScreenPixel(x, y);
				host.MoveTo(x, y);
				Assert.NotEqual(normal, host.ScreenPixel(x, y));

				// Standard: plain titles, no gaps, a bottom border, the pressed look
				bar.Style = CategoryBarStyle.Standard;
				Host.Pump();
				Assert.Same(bar.Font, bar.TitleFont);
				Assert.Equal(Rectangle.Empty, bar.BorderGaps);
				Assert.Equal(DockBorder.Bottom, bar.Border);
				// One row less than the 400-pixel client, the row the bottom border takes.
				Assert.Equal(399, bar.PaintRectangle.Height);
				// The header's top line is black at rest and turns to the Light colour while the
				// header is pressed.
				Assert.Equal(Color.Black.ToArgb(), host.ScreenPixel(5, b.HeaderTop).ToArgb());
				host.MoveTo(5, b.HeaderTop + 5);
				host.Down(5, b.HeaderTop + 5);
				Assert.Equal(bar.Colors.Light.ToArgb(), host.ScreenPixel(5, b.HeaderTop).ToArgb());
				host.Up(5, b.HeaderTop + 5);
				Assert.True(b.Active);

				bar.Style = CategoryBarStyle.WinXP;
				Assert.Equal(DockBorder.None, bar.Border);
				Assert.True(bar.TitleFont.Bold);
			}
		}

		[Fact]
		public void RoundPaintsBitmapSegmentsAndWinXPPutsBackGapsAndColours()
		{
			var bar = new DravoTec.WinForms.CategBar.CategoryBar();
			Host.AddList(bar, "A", 1);
			Host.AddList(bar, "B", 1);
			var events = new List<CategoryEvent>();
			bar.Click += (s, e) => events.Add(e.CategoryEvent);
			using (var host = new Host(bar))
			{
				bar.Colors.Face = Color.Red;
				// The colours, gaps and button gap are taken under WinXP after the user sets the
				// face, so they are what the last switch must restore.
				Color[] xpColors = Host.AllColors(bar.Colors);
				Rectangle xpGaps = bar.BorderGaps;
				Size xpButtonGap = bar.ButtonGap;

				bar.Style = CategoryBarStyle.Round;
				Host.Pump();
				// The gaps and header height come from Res.Round's Border.txt
				Assert.Equal(new Rectangle(4, 4, 4, 4), bar.BorderGaps);
				Assert.Equal(new Size(2, 3), bar.ButtonGap);
				int fontHeight;
				using (IGraphicsEx gx = bar.CreateGraphics())
					fontHeight = (int)bar.Font.GetHeight(gx.Graphics);
				// The header height is the font height plus 8, but at least 20: a font height of
				// 13 gives 21, and one of 11 gives 20.
				Assert.Equal(Math.Max(fontHeight + 8, 20), bar.itemHeight);
				Category a = bar.Categories[0], b = bar.Categories[1];
				using (Bitmap bmp = host.Snapshot())
				{
					// Headers are the mask tinted with the face, the open panel with the inside colour
					Assert.Equal(Color.Red.ToArgb(), bmp.GetPixel(bar.PaintRectangle.Width / 2, b.HeaderTop + 2).ToArgb());
					Assert.Equal(bar.Colors.Inside.ToArgb(), bmp.GetPixel(a.Bounds.X + 2, a.Bounds.Bottom - 2).ToArgb());
					// Nothing is painted beside the bar
					Assert.Equal(host.BackColor.ToArgb(), bmp.GetPixel(bar.PaintRectangle.Right + 20, a.HeaderTop + 2).ToArgb());
				}
				host.ClickAt(10, b.HeaderTop + 5);
				Assert.True(b.Active);
				// A click on B's header in the Round style raises one CategoryChanged and opens B,
				// as it does in WinXP.
				Assert.Equal(new[] { CategoryEvent.CategoryChanged }, events.ToArray());

				bar.Style = CategoryBarStyle.WinXP;
				Assert.Equal(xpGaps, bar.BorderGaps);
				Assert.Equal(xpButtonGap, bar.ButtonGap);
				Assert.Equal(xpColors, Host.AllColors(bar.Colors));
			}
		}
	}
}
