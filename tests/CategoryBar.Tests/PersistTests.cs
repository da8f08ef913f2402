/*
 * Checks the round trip of the bar's settings through a PersistStore, and how the store handles
 * nested objects, defaults and missing keys. Serialize with true writes into a store. A
 * PersistStore built from a written store is read back by Serialize with false or by Serialize
 * without a flag, and a store built from an empty one stands for nothing saved.
 */
using System;
using System.Drawing;
using DravoTec.WinForms.CategBar;
using DravoTec.WinForms.Internal;
using Xunit;

namespace CategoryBar.Tests
{
	/// <summary>
	/// Job 9: saving and restoring the bar's settings.
	/// </summary>
	public class PersistTests
	{
		[Fact]
		public void SavedStyleAndColoursComeBackInAnotherBarAndAnEmptyStoreGivesWinXP()
		{
			var saved = new DravoTec.WinForms.CategBar.CategoryBar();
			Host.AddList(saved, "A", 1);
			var store = new PersistStore();
			Color[] colors;
			using (var host = new Host(saved))
			{
				saved.Colors.Face = Color.Red;
				saved.Style = CategoryBarStyle.Round;
				((IPersistable)saved).Serialize(true, store);
				// The colours are captured after Serialize but still inside the host, so they
				// include any shades the Round style derived from the red face.
				colors = Host.AllColors(saved.Colors);
			}

			var bar = new DravoTec.WinForms.CategBar.CategoryBar();
			Host.AddList(bar, "A", 1);
			// The bar that loads the settings has two categories, so category 1's header is there
			// to check the restored red face in pixels.
			Host.AddList(bar, "B", 1);
			using (var host = new Host(bar))
			{
				((IPersistable)bar).Serialize(false, new PersistStore(store));
				Assert.Equal(CategoryBarStyle.Round, bar.Style);
				Assert.Equal(colors, Host.AllColors(bar.Colors));
				Assert.Equal(DockArea.Left, bar.Dock);
				using (Bitmap bmp = host.Snapshot())
					Assert.Equal(Color.Red.ToArgb(), bmp.GetPixel(bar.PaintRectangle.Width / 2, bar.Categories[1].HeaderTop + 2).ToArgb());

				((IPersistable)bar).Serialize(false, new PersistStore(new PersistStore()));
				Assert.Equal(CategoryBarStyle.WinXP, bar.Style);
			}
		}
	
		[Fact]
		public void NestedObjectsLoadIntoANewObjectUnlessTheCallerPassesOneAndMissingValuesGiveTheDefault()
		{
			var colors = new ColorButton();
			colors.Face = Color.Red;
			var store = new PersistStore();
			store.Serialize("C", colors, null, ObjFlags.None);
			var load = new PersistStore(store);
			// Passing no object makes the store create a ColorButton, a different instance from
			// the one saved, with the saved face.
			var made = (ColorButton)load.Serialize("C", null, null, ObjFlags.None);
			Assert.NotSame(colors, made);
			Assert.Equal(Color.Red, made.Face);
			Assert.Equal(CategoryVisualEffects.Plain, made.Flags);
			var filled = new ColorButton();
			// With NoDefaultConstructor and an object supplied, the store fills that same
			// instance.
			Assert.Same(filled, load.Serialize("C", filled, null, ObjFlags.NoDefaultConstructor));
			Assert.Equal(Color.Red, filled.Face);
			// A key that was never written returns null even though an object was passed.
			Assert.Null(load.Serialize("missing", filled, null, ObjFlags.NoDefaultConstructor));
			int n = 5;
			// "n" was never written, so the default 7 overwrites the caller's 5.
			load.Serialize("n", ref n, 7);
			Assert.Equal(7, n);
		}
	}
}
