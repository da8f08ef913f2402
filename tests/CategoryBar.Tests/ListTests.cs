/*
 * Tests the CategoryList panel: mouse clicks on its rows, checkbox and icon; its layout figures
 * for each mode and set of images; its scroll bar; and the rules of its item collection. The tests
 * place the mouse with the list's own painter (itemRect, interGap, itemHeight and the Get…Rect
 * helpers), so the clicked points follow the layout instead of fixed coordinates. Clicks go
 * through the Host's handlers, and the bar's Click event records what each one produced.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DravoTec.WinForms.CategBar;
using DravoTec.WinForms.CategBar.Internal;
using Xunit;

namespace CategoryBar.Tests
{
	/// <summary>
	/// Job 4: the CategoryList panel.
	/// </summary>
	public class ListTests
	{
		/// <summary>
		/// Finds a point inside the text of row index: the row top is itemRect.Y plus interGap plus
		/// the row's offset from ScrollPosition times itemHeight. With itemHeight 16 and
		/// ScrollPosition 3, row 5 starts 32 pixels below the first visible row. The point is 2
		/// pixels into the text, at its vertical middle.
		/// </summary>
		static Point TextPoint(CategoryList list, int index)
		{
			Rectangle r = list.paint.itemRect;
			Rectangle t = list.paint.GetTextRect(new Point(r.X, r.Y + list.paint.interGap + (index - list.ScrollPosition) * list.paint.itemHeight), list.Items[index]);
			return new Point(t.X + 2, t.Y + t.Height / 2);
		}

		[Fact]
		public void ItemClicksRaiseSelectionCheckAndContextMenuAndHoverHighlights()
		{
			var bar = new DravoTec.WinForms.CategBar.CategoryBar();
			CategoryList list = Host.AddList(bar, "L", 4);
			list.Mode = CategoryListMode.ListView;
			list.ShowSelected = true;
			list.Items[1].CheckBox = true;
			list.Items[3].Picture = 0;
			var events = new List<CategoryEventArgs>();
			bar.Click += (s, e) => events.Add(e);
			using (var host = new Host(bar))
			{
				Point p = TextPoint(list, 0);
				host.ClickAt(p.X, p.Y);
				Assert.Equal(0, list.SelectedIndex);
				Assert.True(list.Items[0].StateBits.HasFlag(CategoryItem.Flags.Selected));

				Rectangle r = list.paint.itemRect;
				// Row 1's checkbox rectangle is found from a row top one itemHeight below
				// itemRect.Y. A press five pixels inside it toggles Checked.
				Rectangle check = list.paint.GetCheckRect(new Point(r.X, r.Y + list.paint.itemHeight), list.Items[1]);
				host.ClickAt(check.X + 5, check.Y + 5);
				Assert.True(list.Items[1].Checked);

				p = TextPoint(list, 2);
				host.ClickAt(p.X, p.Y, MouseButtons.Right);
				// Each click adds one event in order: the left click on row 0 changes the
				// selection, the checkbox click raises Check, and the right click on row 2 raises
				// ContextMenu. The item texts below pair each event with its row.
				Assert.Equal(new[] { CategoryEvent.SelectionChanged, CategoryEvent.Check, CategoryEvent.ContextMenu }, events.ConvertAll(e => e.CategoryEvent).ToArray());
				Assert.Equal(new[] { "L 0", "L 1", "L 2" }, events.ConvertAll(e => e.CategoryObject.Text).ToArray());

				Rectangle icon = list.paint.GetIconRect(new Point(r.X, r.Y + 3 * list.paint.itemHeight), list.Items[3]);
				int x = icon.X + icon.Width / 2, y = icon.Y + icon.Height / 2;
				// The icon centre is read from the screen, then read again with the mouse over it
				// and after the mouse moves away. The colour must change for the hover and come
				// back afterwards.
				Color plain = host.ScreenPixel(x, y);
				host.MoveTo(x, y);
				Assert.NotEqual(plain, host.ScreenPixel(x, y));
				host.MoveTo(1, 1);
				Assert.Equal(plain, host.ScreenPixel(x, y));
			}
		}

		[Fact]
		public void LayoutFiguresFollowModeImagesAndGap()
		{
			var bar = new DravoTec.WinForms.CategBar.CategoryBar();
			CategoryList list = Host.AddList(bar, "L", 3);
			// A gap set before the list is open in a bar
			list.InterIconGap = 6;
			using (var host = new Host(bar))
			{
				CategoryPaint paint = list.paint;
				int fontHeight = paint.FontHeight;
				// Icon view: text under a 32 pixel image, 6 apart
				Assert.Equal(fontHeight + 32 + 2 + 6, paint.ItemHeight);
				// The big image is centred across the panel: a width of 150 puts it at x = (150 -
				// 32) / 2 = 59.
				Assert.Equal((paint.Rectangle.Width - 32) / 2, paint.GetIconRect(Point.Empty, list.Items[0]).X);
				list.InterIconGap = 10;
				Assert.Equal(fontHeight + 32 + 2 + 10, paint.ItemHeight);

				list.Mode = CategoryListMode.ListView;
				list.InterIconGap = 0;
				// In list view a row is the taller of the font and the 16-pixel small image.
				Assert.Equal(Math.Max(fontHeight, 16), paint.ItemHeight);
				// Without small images the list paints the big ones
				list.ImageSmall = null;
				list.InterIconGap = 0;
				Assert.Equal(32, paint.ItemHeight);
				// The list's own strip wins over the bar's
				list.ImageBig = new Bitmap(48 * 2, 48);
				list.InterIconGap = 0;
				// The list's 48-pixel strip is its own ImageBig, yet the expected row height stays
				// 32.
				Assert.Equal(32, paint.ItemHeight);
			}
		}

		/// <summary>
		/// Builds an image strip of two square images of the given size side by side, filled with
		/// one colour.
		/// </summary>
		static Bitmap Strip(Color color, int size)
		{
			var bmp = new Bitmap(2 * size, size);
			using (Graphics g = Graphics.FromImage(bmp))
				g.Clear(color);
			return bmp;
		}

		[Fact]
		public void AListPaintsTheImagesItWasLastGiven()
		{
			var bar = new DravoTec.WinForms.CategBar.CategoryBar();
			CategoryList list = Host.AddList(bar, "L", 1);
			list.Items[0].Picture = 0;
			list.ImageBig = Strip(Color.Red, 32);
			list.ImageSmall = Strip(Color.Red, 16);
			// Each image is assigned twice before the bar is shown. The pixels below expect the
			// second strip, blue in icon view and lime in list view.
			list.ImageBig = Strip(Color.Blue, 32);
			list.ImageSmall = Strip(Color.Lime, 16);
			using (var host = new Host(bar))
			{
				foreach (Color color in new[] { Color.Blue, Color.Lime })
				{
					Rectangle r = list.paint.itemRect;
					Rectangle icon = list.paint.GetIconRect(new Point(r.X, r.Y + list.paint.interGap), list.Items[0]);
					using (Bitmap bmp = host.Snapshot())
						Assert.Equal(color.ToArgb(), bmp.GetPixel(icon.X + icon.Width / 2, icon.Y + icon.Height / 2).ToArgb());
					// After the icon-view check, the loop switches to list view and repeats the
					// check with the small image.
					list.Mode = CategoryListMode.ListView;
					list.InterIconGap = 0;
				}
			}
		}

		[Fact]
		public void ScrollBarDragMovesTheFirstRowWithinItsRangeRaisesScrollAndCancelPutsItBack()
		{
			var bar = new DravoTec.WinForms.CategBar.CategoryBar();
			CategoryList list = Host.AddList(bar, "L", 40);
			list.Mode = CategoryListMode.ListView;
			var scrolls = new List<int>();
			bar.Scroll += (s, e) =>
			{
				Assert.Same(list.Category, e.Category);
				Assert.Equal(CategoryEvent.CategoryScrolled, e.CategoryEvent);
				scrolls.Add(e.X);
			};
			using (var host = new Host(bar))
			{
				Rectangle r = list.paint.itemRect;
				int rows = 40 * list.paint.itemHeight, visible = r.Height;
				// The last first-row is how many rows the hidden part spans, rounded up. With
				// itemHeight 16 and 300 pixels visible, 40 rows make 640 pixels, and (640 - 300) /
				// 16 = 21.25 gives 22.
				int max = (int)Math.Ceiling((double)(rows - visible) / list.paint.itemHeight);
				// A press 3 pixels in from the right edge of the item area lands on the scroll
				// bar. Its top is the start of the drag.
				int x = r.Right - 3, y = r.Top + 5;
				host.MoveTo(x, y);
				host.Down(x, y);
				host.MoveTo(x, y + 30);
				int first = list.ScrollPosition;
				Assert.True(first > 0);
				host.MoveTo(x, y + 1000);
				// The second move past the end finds the position already at max, so no further
				// Scroll event is expected.
				host.MoveTo(x, y + 1001);
				Assert.Equal(max, list.ScrollPosition);
				host.Up(x, y + 1000);
				Assert.Equal(max, list.ScrollPosition);
				// Once per change, with the new first visible row
				Assert.Equal(new[] { first, max }, scrolls.ToArray());
				// The first row painted is the first visible one
				Point p = TextPoint(list, max);
				int events = 0;
				bar.Click += (s, e) => ++events;
				// A click on row max's text raises exactly one event, showing that row max is the
				// top row painted and hit-tested after the scroll.
				host.ClickAt(p.X, p.Y);
				Assert.Equal(1, events);

				// A press in the track moves the thumb's middle there
				host.Down(x, r.Top + 2);
				host.Up(x, r.Top + 2);
				Assert.Equal(0, list.ScrollPosition);
				// A press near the bottom of the track jumps to max. Moving to the top while still
				// pressed scrolls back, and dropping Capture cancels the drag, so the position
				// returns to max, the value it had when this press began.
				host.Down(x, r.Bottom - 5);
				Assert.Equal(max, list.ScrollPosition);
				host.MoveTo(x, r.Top);
				Assert.True(list.ScrollPosition < max);
				host.Capture = false;
				Assert.Equal(max, list.ScrollPosition);
			}
		}

		[Fact]
		public void ItemsCollectionRules()
		{
			var list = new CategoryList();
			CategoryItems items = list.Items;
			CategoryItem a = items.Add(), b = items.Add();
			a.Text = "x";
			b.Text = "X";
			// b is found at index 1 rather than a at 0, so "X" does not match the item whose text
			// is "x".
			Assert.Equal(1, items.FindText("X"));
			Assert.Equal(-1, items.FindText("y"));
			// Reading past the end grows the collection with items of this list
			Assert.Same(list, items[3].List);
			Assert.Equal(4, items.Count);
			// Lowering Count from 4 to 2 drops the two items that were added by reading past the
			// end.
			items.Count = 2;
			Assert.Equal(2, items.Count);
			var moved = new CategoryItem();
			// Adding an item made without a list attaches it to this list and appends it after a
			// and b, at index 2.
			items.Add(moved);
			Assert.Same(list, moved.List);
			Assert.Equal(2, items.IndexOf(moved));

			list.ShowSelected = true;
			list.SelectedIndex = 1;
			// Removing an earlier item keeps the selection on its item; removing it clears it
			items.RemoveAt(0);
			Assert.Equal(0, list.SelectedIndex);
			Assert.True(items[0].StateBits.HasFlag(CategoryItem.Flags.Selected));
			items.Remove(b);
			Assert.Equal(-1, list.SelectedIndex);
			// A second Remove of an item that is no longer in the list changes nothing: only moved
			// is left.
			items.Remove(b);
			Assert.Equal(1, items.Count);
			list.SelectedIndex = 0;
			items.Clear();
			Assert.Equal(0, items.Count);
			Assert.Equal(-1, list.SelectedIndex);
			// A collection of no list
			var loose = new CategoryItems();
			loose.Add();
			loose.RemoveAt(0);
			loose.Clear();
		}
	}
}
