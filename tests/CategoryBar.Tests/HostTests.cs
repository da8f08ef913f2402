using System;
using System.Drawing;
using System.Windows.Forms;
using DravoTec.WinForms.CategBar;
using Xunit;

namespace CategoryBar.Tests
{
	public class HostTests
	{
		[Fact]
		public void BarDocksLeftAtItsBestWidthAndPaints()
		{
			var bar = new DravoTec.WinForms.CategBar.CategoryBar();
			for (int i = 0; i < 3; ++i)
			{
				Category cat = bar.Categories.Add();
				cat.Text = "Category " + i;
				var list = new CategoryList(cat);
				list.Items.Add().Text = "Item " + i;
				cat.Client = list;
			}
			using (var host = new Host(bar))
			{
				Rectangle r = bar.PaintRectangle;
				Assert.Equal(0, r.X);
				Assert.True(r.Width >= 40 && r.Width < 400, r.ToString());
				Assert.Equal(400, r.Height);
				Assert.True(bar.Categories[0].Active);
				Assert.Equal(0, bar.SelectedIndex);
				using (Bitmap bmp = host.Snapshot())
					Assert.NotEqual(bmp.GetPixel(r.Width / 2, 60), bmp.GetPixel(r.Width / 2, 395));
			}
		}
	}
}
