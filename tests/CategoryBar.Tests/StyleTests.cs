using System;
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
					Assert.Equal(IconColor.ToArgb(), bmp.GetPixel(8 + 3 + 16, b.Index + 16).ToArgb());
				int x = bar.PaintRectangle.Width - 12, y = b.Index + 20;
				Color normal = host.ScreenPixel(x, y);
				host.MoveTo(x, y);
				Assert.NotEqual(normal, host.ScreenPixel(x, y));

				// Standard: plain titles, no gaps, a bottom border, the pressed look
				bar.Style = CategoryBarStyle.Standard;
				Host.Pump();
				Assert.Same(bar.Font, bar.TitleFont);
				Assert.Equal(Rectangle.Empty, bar.BorderGaps);
				Assert.Equal(DockBorder.Bottom, bar.Border);
				Assert.Equal(Color.Black.ToArgb(), host.ScreenPixel(5, b.Index).ToArgb());
				host.MoveTo(5, b.Index + 5);
				host.Down(5, b.Index + 5);
				Assert.Equal(bar.Colors.Light.ToArgb(), host.ScreenPixel(5, b.Index).ToArgb());
				host.Up(5, b.Index + 5);
				Assert.True(b.Active);

				bar.Style = CategoryBarStyle.WinXP;
				Assert.Equal(DockBorder.None, bar.Border);
				Assert.True(bar.TitleFont.Bold);
			}
		}
	}
}
