using System;
using System.Drawing;
using System.Windows.Forms;
using DravoTec.WinForms;
using DravoTec.WinForms.CategBar;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CategoryBar.Tests
{
	/// <summary>
	/// A shown form with a DockContainer holding one bar; the mouse is driven through the
	/// container's own handlers.
	/// </summary>
	public sealed class Host : DockContainer, IDisposable
	{
		public readonly Form Form = new Form();

		public Host(DravoTec.WinForms.CategBar.CategoryBar bar)
		{
			Form.ClientSize = new Size(400, 400);
			Dock = DockStyle.Fill;
			Form.Controls.Add(this);
			AddBar(bar);
			Form.Show();
			Pump();
		}

		public static void Pump()
		{
			for (int i = 0; i < 5; ++i)
				Application.DoEvents();
		}

		public void MoveTo(int x, int y) { OnMouseMove(new MouseEventArgs(MouseButtons.None, 0, x, y, 0)); }
		public void Down(int x, int y, MouseButtons b = MouseButtons.Left) { OnMouseDown(new MouseEventArgs(b, 1, x, y, 0)); }
		public void Up(int x, int y, MouseButtons b = MouseButtons.Left) { OnMouseUp(new MouseEventArgs(b, 1, x, y, 0)); }

		public void ClickAt(int x, int y, MouseButtons b = MouseButtons.Left)
		{
			MoveTo(x, y);
			Down(x, y, b);
			Up(x, y, b);
		}

		/// <summary>
		/// A grouped category holding a list of count items.
		/// </summary>
		public static CategoryList AddList(DravoTec.WinForms.CategBar.CategoryBar bar, string text, int count, int group = 0)
		{
			Category cat = bar.Categories.Add();
			cat.Text = text;
			cat.Group = group;
			var list = new CategoryList(cat);
			for (int i = 0; i < count; ++i)
				list.Items.Add().Text = text + " " + i;
			cat.Client = list;
			return list;
		}

		public static Color[] AllColors(ColorButton c)
		{
			return new[] { c.faceColor, c.activeFaceColor, c.darkColor, c.darkerColor, c.lightColor, c.lighterColor, c.textColor, c.activeTextColor, c.insideColor };
		}

		/// <summary>
		/// The colour on screen at a point of the container, after pending paints.
		/// </summary>
		public Color ScreenPixel(int x, int y)
		{
			Pump();
			using (var bmp = new Bitmap(1, 1))
			{
				using (Graphics g = Graphics.FromImage(bmp))
					g.CopyFromScreen(PointToScreen(new Point(x, y)), Point.Empty, new Size(1, 1));
				return bmp.GetPixel(0, 0);
			}
		}

		/// <summary>
		/// What the container paints, as a bitmap.
		/// </summary>
		public Bitmap Snapshot()
		{
			Bitmap bmp = new Bitmap(ClientSize.Width, ClientSize.Height);
			using (Graphics g = Graphics.FromImage(bmp))
			{
				g.Clear(BackColor);
				OnPaint(new PaintEventArgs(g, ClientRectangle));
			}
			return bmp;
		}

		void IDisposable.Dispose()
		{
			Form.Dispose();
		}
	}
}
