/*
 * Tests how categories get selected: by header click, through the bar's SelectedIndex and
 * SelectedCategory, and by a category's command handler. Also tests the layout those selections
 * depend on. Groups decide which categories close together: one category per group is open, and an
 * ungrouped category toggles on its own. The height tests check how open grouped categories share
 * what headers and ungrouped clients leave. The hit tests check which mouse presses count as a
 * header click, and that a hidden category does not take clicks meant for the panel shown in its
 * place.
 */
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
	/// Job 2: selecting categories, and the layout rules it rests on.
	/// </summary>
	public class SelectionTests
	{
		/// <summary>
		/// Sends a command with id -1 to a category through its IUIObject handler. The tests use it
		/// to select that category without the mouse.
		/// </summary>
		static void Command(Category cat)
		{
			bool processed = false;
			((IUIObject)cat).OnCommandEvent(null, new CommandsEventArgs(-1), ref processed);
		}

		[Fact]
		public void HeaderClickOpensTheCategoryAndRaisesCategoryChanged()
		{
			var bar = new DravoTec.WinForms.CategBar.CategoryBar();
			for (int i = 0; i < 3; ++i)
				Host.AddList(bar, "C" + i, 2);
			var events = new List<CategoryEventArgs>();
			bar.Click += (s, e) => events.Add(e);
			using (var host = new Host(bar))
			{
				Category target = bar.Categories[2];
				// x = 20 and 10 pixels below the header top put the click inside category 2's
				// header.
				host.ClickAt(20, target.HeaderTop + 10);
				Assert.Equal(2, bar.SelectedIndex);
				Assert.Same(target, bar.SelectedCategory);
				Assert.True(target.Active);
				Assert.False(bar.Categories[0].Active);
				// One header click raises exactly one Click, a CategoryChanged that carries the
				// category just opened.
				var e = Assert.Single(events);
				Assert.Equal(CategoryEvent.CategoryChanged, e.CategoryEvent);
				Assert.Same(target, e.Category);
			}
		}

		[Fact]
		public void OneOpenPerGroupAndUngroupedToggle()
		{
			var bar = new DravoTec.WinForms.CategBar.CategoryBar();
			Host.AddList(bar, "A0", 1, 0);
			Host.AddList(bar, "A1", 1, 0);
			Host.AddList(bar, "B0", 1, 1);
			Host.AddList(bar, "B1", 1, 1);
			Host.AddList(bar, "U", 1, -1);
			Categories cats = bar.Categories;
			using (var host = new Host(bar))
			{
				// Each group's first member opens; the ungrouped one stays closed
				Assert.Equal(new[] { true, false, true, false, false }, Actives(cats));
				bar.SelectedIndex = 1;
				// Opening A1 closes A0 only, since both are in group 0. B0 in group 1 stays open.
				Assert.Equal(new[] { false, true, true, false, false }, Actives(cats));
				bar.SelectedCategory = cats[4];
				Assert.Equal(4, bar.SelectedIndex);
				Assert.Equal(new[] { false, true, true, false, true }, Actives(cats));
				// Closing the ungrouped one moves the selection to the last open category
				bar.SelectedIndex = 4;
				Assert.False(cats[4].Active);
				Assert.Equal(2, bar.SelectedIndex);
			}
		}

		[Fact]
		public void SelectIndexIgnoresIndexesOutsideTheCountAndTheOpenMember()
		{
			var bar = new DravoTec.WinForms.CategBar.CategoryBar();
			Host.AddList(bar, "A", 1);
			Host.AddList(bar, "B", 1);
			int events = 0;
			bar.Click += (s, e) => ++events;
			using (var host = new Host(bar))
			{
				// Index 2 is past the two categories and -1 is below zero, so both assignments
				// leave the selection at 0.
				bar.SelectedIndex = 2;
				Assert.Equal(0, bar.SelectedIndex);
				bar.SelectedIndex = -1;
				Assert.Equal(0, bar.SelectedIndex);
				// Commanding the category that is already open raises no event. Commanding
				// category 1 raises one and opens it.
				Command(bar.Categories[0]);
				Assert.Equal(0, events);
				Command(bar.Categories[1]);
				Assert.Equal(1, events);
				Assert.True(bar.Categories[1].Active);
			}
		}

		[Fact]
		public void HeightIsSplitBetweenOpenGroupsAfterHeadersAndUngroupedClients()
		{
			var bar = new DravoTec.WinForms.CategBar.CategoryBar();
			Host.AddList(bar, "A", 1, 0);
			Host.AddList(bar, "B", 1, 1);
			Category fixedCat = bar.Categories.Add();
			fixedCat.Group = -1;
			fixedCat.Client = new BoxCategory(false);
			using (var host = new Host(bar))
			{
				bar.SelectedCategory = fixedCat;
				Host.Pump();
				// WinXP: gaps 1 on top and 8 below, 36 a header, the ungrouped client its 60
				int available = 400 - 1 - 8 - 3 * 36 - 60;
				Assert.Equal(available / 2 - 2, bar.Categories[0].Bounds.Height);
				Assert.Equal(available / 2 - 2, bar.Categories[1].Bounds.Height);
				Assert.Equal(60 - 2, fixedCat.Bounds.Height);
				// Headers overflow the height: grouped clients get none
				host.Form.ClientSize = new Size(400, 100);
				Host.Pump();
				// At a height of 100 the headers alone take more than the height, so the grouped
				// client's share is 0 and its bounds are expected at -2.
				Assert.Equal(-2, bar.Categories[0].Bounds.Height);
			}
		}

		[Fact]
		public void HeaderHitTestingNeedsTheHeaderBelowItsTopLineAndTheSameHeaderOnRelease()
		{
			var bar = new DravoTec.WinForms.CategBar.CategoryBar();
			for (int i = 0; i < 4; ++i)
				Host.AddList(bar, "C" + i, 1);
			using (var host = new Host(bar))
			{
				Categories cats = bar.Categories;
				// A press exactly on category 1's header top line does not select it.
				host.ClickAt(20, cats[1].HeaderTop);
				Assert.Equal(0, bar.SelectedIndex);
				host.Down(20, cats[1].HeaderTop + 5);
				// A press on one header and a release on another selects neither.
				host.Up(20, cats[2].HeaderTop + 5);
				Assert.Equal(0, bar.SelectedIndex);
				cats[3].Enabled = false;
				host.ClickAt(20, cats[3].HeaderTop + 5);
				Assert.Equal(0, bar.SelectedIndex);
				// One pixel below the top line is enough to count as a hit on the header.
				host.ClickAt(20, cats[1].HeaderTop + 1);
				Assert.Equal(1, bar.SelectedIndex);
			}
		}

		[Fact]
		public void AHiddenCategoryLeavesTheMouseToTheOpenPanelThatMovedAboveIt()
		{
			var bar = new DravoTec.WinForms.CategBar.CategoryBar();
			Host.AddList(bar, "A", 1);
			Host.AddList(bar, "B", 1);
			CategoryList list = Host.AddList(bar, "C", 1);
			var events = new List<ICategoryObject>();
			bar.Click += (s, e) => events.Add(e.CategoryObject);
			using (var host = new Host(bar))
			{
				// Hiding B moves C's header and panel up into B's place, so the click below is
				// computed from C's painter after the layout settles.
				bar.Categories[1].Visible = false;
				bar.SelectedIndex = 2;
				Host.Pump();
				Rectangle r = list.paint.itemRect;
				Rectangle text = list.paint.GetTextRect(new Point(r.X, r.Y + list.paint.interGap), list.Items[0]);
				host.ClickAt(text.X + 2, text.Y + 3);
				// Only C's item is reported, so the hidden category did not take the click.
				Assert.Same(list.Items[0], Assert.Single(events));
			}
		}

		/// <summary>
		/// Collects each category's Active flag in order, for comparing against the expected open
		/// set.
		/// </summary>
		static bool[] Actives(Categories cats)
		{
			var a = new bool[cats.Count];
			for (int i = 0; i < a.Length; ++i)
				a[i] = cats[i].Active;
			return a;
		}
	}
}
