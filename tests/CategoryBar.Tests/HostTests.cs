/*
 * Hosts a bar in a shown form and checks its docked size, which categories open first, and that it
 * paints, then checks which fonts and images the bar's Dispose frees. The tests hold on to
 * references taken before disposal and probe them afterwards: a freed GDI+ object throws
 * ArgumentException, and one that is still alive does not.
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
	/// Job 1: hosting, and job 11: Dispose.
	/// </summary>
	public class HostTests
	{
		[Fact]
		public void BarDocksLeftAtItsBestWidthLaysOutAndPaints()
		{
			var bar = new DravoTec.WinForms.CategBar.CategoryBar();
			for (int i = 0; i < 3; ++i)
				Host.AddList(bar, "Category " + i, 2);
			// Fixing the minimum width at 150 makes the expected width of the paint rectangle a
			// known value.
			bar.CalcMinSize += (s, e) => e.X = 150;
			using (var host = new Host(bar))
			{
				Rectangle r = bar.PaintRectangle;
				// The CalcMinSize answer plus the WinXP gaps 8 and 8, plus 8
				Assert.Equal(new Rectangle(0, 0, 150 + 24, 400), r);
				Assert.True(bar.Categories[0].Active);
				Assert.False(bar.Categories[1].Active);
				Assert.Equal(0, bar.SelectedIndex);
				// A header point and a point near the bottom of the 400-pixel client should differ
				// in colour if painting reached the bar.
				using (Bitmap bmp = host.Snapshot())
					Assert.NotEqual(bmp.GetPixel(r.Width / 2, bar.Categories[0].HeaderTop + 20), bmp.GetPixel(r.Width / 2, 395));
			}
		}

		[Fact]
		public void DisposeFreesItsOwnFontsAndImagesAndNotTheCallers()
		{
			var bar = new DravoTec.WinForms.CategBar.CategoryBar();
			Host.AddList(bar, "A", 2);
			var own = new Bitmap(64, 16);
			using (var host = new Host(bar))
			{
				// The default big image is taken before the caller's image is assigned, so it can
				// be probed after disposal.
				Image defaultBig = bar.ImageBig;
				Assert.NotNull(defaultBig);
				bar.ImageSmall = own;
				// Font and TitleFont are the bar's own fonts. shared belongs to the caller and
				// replaces Font before Dispose.
				Font font = bar.Font, title = bar.TitleFont, shared = new Font("Arial", 10);
				bar.Font = shared;
				((IDisposable)bar).Dispose();
				Assert.Throws<ArgumentException>(() => font.ToHfont());
				Assert.Throws<ArgumentException>(() => title.ToHfont());
				Assert.Throws<ArgumentException>(() => defaultBig.Width);
				// The caller's bitmap and font still answer after Dispose. ToHfont on shared would
				// throw if it had been freed.
				Assert.Equal(64, own.Width);
				Assert.Equal(10, shared.Size);
				shared.ToHfont();
			}
		}
	}
}
