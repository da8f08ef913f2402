using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DravoTec.WinForms.CategBar;
using DravoTec.WinForms.CategBar.Internal;
using DravoTec.WinForms.Internal;
using Xunit;

namespace CategoryBar.Tests
{
	/// <summary>
	/// Jobs 5, 6 and 7: a CategoryControl panel, custom items, and the layout events.
	/// </summary>
	public class ClientTests
	{
		[Fact]
		public void CategoryControlShowsItsControlSizedToThePanelAndHidesOrDestroysIt()
		{
			var bar = new DravoTec.WinForms.CategBar.CategoryBar();
			Host.AddList(bar, "A", 1);
			var kept = new BoxCategory(false);
			var destroyed = new BoxCategory(true);
			foreach (var client in new[] { kept, destroyed })
			{
				Category cat = bar.Categories.Add();
				cat.Group = -1;
				cat.Client = client;
			}
			using (var host = new Host(bar))
			{
				Category keptCat = bar.Categories[1], destroyedCat = bar.Categories[2];
				bar.SelectedIndex = 1;
				bar.SelectedIndex = 2;
				Host.Pump();
				TextBox box = kept.Box, other = destroyed.Box;
				Assert.Same(host, box.Parent);
				Assert.True(box.Visible);
				Assert.Equal(keptCat.Bounds, box.Bounds);
				Assert.Equal(58, box.Height);

				bar.SelectedIndex = 1;
				bar.SelectedIndex = 2;
				Assert.False(box.Visible);
				Assert.False(box.IsDisposed);
				Assert.True(other.IsDisposed);
				bar.SelectedIndex = 1;
				bar.SelectedIndex = 2;
				Assert.Same(box, kept.Box);
				Assert.True(box.Visible);
				Assert.NotSame(other, destroyed.Box);
			}
		}

		[Fact]
		public void ACategoryWithoutAClientOpensAndPaintsAndANullClientDetachesTheOpenOne()
		{
			var bar = new DravoTec.WinForms.CategBar.CategoryBar();
			CategoryList list = Host.AddList(bar, "A", 1);
			Category first = bar.Categories[0], empty = bar.Categories.Add();
			first.Picture = 0;
			empty.Group = -1;
			using (var host = new Host(bar))
			{
				first.Client = null;
				Assert.Null(list.CategoryBar);
				Assert.True(first.Active);
				host.Snapshot().Dispose();
				bar.SelectedCategory = empty;
				Assert.True(empty.Active);
				bar.Style = CategoryBarStyle.Standard;
				using (Bitmap bmp = host.Snapshot())
					Assert.Equal(bar.Colors.Face.ToArgb(), bmp.GetPixel(bar.PaintRectangle.Width / 2, first.Bounds.Y + 5).ToArgb());
			}
		}

		/// <summary>
		/// An owner-drawn item that opens to 40 pixels on a click at its right end.
		/// </summary>
		class OpeningItem : CategoryItem
		{
			public OpeningItem()
			{
				StateFlags |= Flags.OwnerDraw;
			}

			protected internal override int GetHeight(CategoryPaint paint, int nItem, bool bForce)
			{
				return (StateFlags & Flags.Open) != 0 ? 40 : paint.ItemHeight;
			}

			protected internal override int Paint(IGraphicsEx gx, Point pt, int nItem, bool link, CategoryPaint catPaint, ColorButton clrButton, CategoryPaint.PaintFlags paintFlags)
			{
				base.Paint(gx, pt, nItem, link, catPaint, clrButton, paintFlags);
				return GetHeight(catPaint, nItem, false);
			}

			protected internal override Click DetectMouse(Point point, Point itemPosition, CategoryPaint paint)
			{
				return point.X > paint.Rectangle.Right - 12 ? Click.Plus : base.DetectMouse(point, itemPosition, paint);
			}

			protected internal override void HandleClick(Point point, int itemLocation, Click click, CategoryPaint paint)
			{
				StateFlags ^= Flags.Open;
				RecalcList(false, true, false);
			}
		}

		[Fact]
		public void CustomItemsDrawThemselvesTakeTheirHeightAndHandleTheirClicks()
		{
			var bar = new DravoTec.WinForms.CategBar.CategoryBar();
			CategoryList list = Host.AddList(bar, "L", 0);
			list.Mode = CategoryListMode.ListView;
			list.Items.Add().Text = "a";
			var opening = new OpeningItem { Text = "opening", Picture = 0 };
			list.Items.Add(opening);
			list.Items.Add().Text = "c";
			var painted = new List<ICategoryObject>();
			var clicked = new List<ICategoryObject>();
			bar.Paint += (s, e) => painted.Add(e.CategoryObject);
			bar.Click += (s, e) => clicked.Add(e.CategoryObject);
			using (var host = new Host(bar))
			{
				Assert.Contains(opening, painted);
				Rectangle r = list.paint.itemRect;
				int h = list.paint.itemHeight;
				host.ClickAt(r.Right - 5, r.Y + h + h / 2);
				Assert.Empty(clicked);
				// The third row now starts below the open one
				Rectangle text = list.paint.GetTextRect(new Point(r.X, r.Y + h + 40), list.Items[2]);
				host.ClickAt(text.X + 2, text.Y + 3);
				Assert.Same(list.Items[2], Assert.Single(clicked));
			}
		}

		[Fact]
		public void ResizeIsRaisedForOpenCategoriesWhenTheLayoutChanges()
		{
			var bar = new DravoTec.WinForms.CategBar.CategoryBar();
			Host.AddList(bar, "A", 1, 0);
			Host.AddList(bar, "B", 1, 1);
			Host.AddList(bar, "C", 1, 1);
			using (var host = new Host(bar))
			{
				var resized = new List<Category>();
				bar.Resize += (s, e) => { Assert.Equal(CategoryEvent.CategoryResized, e.CategoryEvent); resized.Add(e.Category); };
				host.Form.ClientSize = new Size(400, 300);
				Host.Pump();
				Assert.Equal(new[] { bar.Categories[0], bar.Categories[1] }, resized.ToArray());
			}
		}
	}
}
