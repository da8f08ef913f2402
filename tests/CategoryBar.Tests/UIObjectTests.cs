/*
 * Checks that a category bar's category and item objects, used through IUIObject, handle a command
 * by selecting the category or checking the item. It also checks that they answer string, hit-type
 * and value queries with their link, host and the bar's owner extension.
 */
using System;
using System.Collections.Generic;
using DravoTec.WinForms.CategBar;
using DravoTec.WinForms.CategBar.Internal;
using DravoTec.WinForms.Internal;
using Xunit;

namespace CategoryBar.Tests
{
	/// <summary>
	/// Job 10: categories and items as UI objects.
	/// </summary>
	public class UIObjectTests
	{
		/// <summary>
		/// Empty implementation, so the test can check that the one instance set as owner extension
		/// is returned by both category and item.
		/// </summary>
		class Extension : IExtensionX
		{
		}

		[Fact]
		public void CategoriesAndItemsAnswerCommandsStringsAndValues()
		{
			var bar = new DravoTec.WinForms.CategBar.CategoryBar();
			Host.AddList(bar, "A", 1);
			// Added second, so its category sits at index 1, which the selection assertion
			// expects.
			CategoryList list = Host.AddList(bar, "B", 3);
			var ext = new Extension();
			((ICategoryBar)bar).OwnerExtension = ext;
			var events = new List<CategoryEventArgs>();
			bar.Click += (s, e) => events.Add(e);
			using (var host = new Host(bar))
			{
				IUIObject cat = bar.Categories[1], item = list.Items[2];
				bool processed = false;
				cat.OnCommandEvent(null, new CommandsEventArgs(-1), ref processed);
				Assert.True(processed);
				Assert.Equal(1, bar.SelectedIndex);
				Assert.Equal("B", cat.GetString(UIString.Value));
				Assert.Equal("C,1", cat.GetString(UIString.PublicName));
				Assert.Equal(HitType.Category, cat.HitType);
				var link = (Link)cat.GetValue(UIValue.Link);
				Assert.Same(cat, link.Target);
				Assert.Same(host, link.Host);
				Assert.True(link.PostBack);
				Assert.Same(ext, cat.GetValue(UIValue.Extension));

				processed = false;
				item.OnCommandEvent(null, new CommandsEventArgs(-1), ref processed);
				Assert.True(processed);
				Assert.True(list.Items[2].Checked);
				// Index 1 is read, so the check is expected to follow an earlier Click event.
				Assert.Equal(CategoryEvent.Check, events[1].CategoryEvent);
				Assert.Same(bar.Categories[1], events[1].Category);
				Assert.Same(item, events[1].CategoryObject);
				Assert.Equal("B 2", item.GetString(UIString.Text));
				Assert.Equal("I,2", item.GetString(UIString.Subject));
				Assert.Equal(HitType.CategBarItem, item.HitType);
				Assert.Same(item, ((Link)item.GetValue(UIValue.PostBack)).Target);
				Assert.Same(ext, item.GetValue(UIValue.Extensions));
			}
		}
	}
}
