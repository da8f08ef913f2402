using System;
using System.Drawing;
using System.Windows.Forms;
using DravoTec.WinForms;
using DravoTec.WinForms.Internal;
using DravoTec.WinForms.CategBar;
using DravoTec.WinForms.CategBar.Internal;

namespace CategoryBarDemo
{
	/// <summary>
	/// The ungrouped category's client: a TextBox in the open panel.
	/// </summary>
	class NotesCategory : CategoryControl
	{
		protected override Control CreateControl(Control parent)
		{
			TextBox box = new TextBox();
			box.Multiline = true;
			box.Text = "Notes";
			parent.Controls.Add(box);
			return box;
		}

		protected override bool ShouldDestroyControl(CategoryStates state)
		{
			return false;
		}

		protected override Size GetMinSize(IGraphicsEx gx)
		{
			return new Size(120, 60);
		}
	}

	static class Program
	{
		/// <summary>
		/// The optional first argument names the style: Standard, WinXP (the default) or Round.
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			Form form = new Form();
			form.Text = "CategoryBar";
			form.ClientSize = new Size(320, 480);
			DockContainer container = new DockContainer();
			container.Dock = DockStyle.Fill;
			form.Controls.Add(container);

			CategoryBar bar = new CategoryBar();
			if (args.Length > 0)
				bar.Style = (CategoryBarStyle)Enum.Parse(typeof(CategoryBarStyle), args[0], true);
			AddList(bar, "Icons", CategoryListMode.IconView, false, 4);
			AddList(bar, "Tasks", CategoryListMode.ListView, true, 5);
			AddList(bar, "Long list", CategoryListMode.ListView, false, 40);
			Category notes = bar.Categories.Add();
			notes.Text = "Notes";
			notes.Group = -1;
			notes.Client = new NotesCategory();

			bar.Click += Print;
			bar.Scroll += Print;
			container.AddBar(bar);
			Application.Run(form);
		}

		static void AddList(CategoryBar bar, string text, CategoryListMode mode, bool checkBoxes, int count)
		{
			Category cat = bar.Categories.Add();
			cat.Text = text;
			CategoryList list = new CategoryList(cat);
			list.Mode = mode;
			list.ShowSelected = true;
			for (int i = 0; i < count; ++i)
			{
				CategoryItem item = list.Items.Add();
				item.Text = text + " " + (i + 1);
				item.Picture = i % 8;
				item.CheckBox = checkBoxes;
			}
			cat.Client = list;
		}

		static void Print(object sender, CategoryEventArgs e)
		{
			Console.WriteLine("{0} {1} {2}", e.CategoryEvent, e.Category == null ? "" : e.Category.Text,
				e.CategoryObject == null ? "" : e.CategoryObject.Text);
		}
	}
}
