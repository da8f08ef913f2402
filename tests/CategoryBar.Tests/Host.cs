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
		public readonly DravoTec.WinForms.CategBar.CategoryBar Bar;

		public Host(DravoTec.WinForms.CategBar.CategoryBar bar = null, int height = 400)
		{
			Bar = bar ?? new DravoTec.WinForms.CategBar.CategoryBar();
			Form.ClientSize = new Size(400, height);
			Dock = DockStyle.Fill;
			Form.Controls.Add(this);
			AddBar(Bar);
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
		/// What the container paints, as a bitmap.
		/// </summary>
		public Bitmap Snapshot()
		{
			Bitmap bmp = new Bitmap(ClientSize.Width, ClientSize.Height);
			using (Graphics g = Graphics.FromImage(bmp))
				OnPaint(new PaintEventArgs(g, ClientRectangle));
			return bmp;
		}

		void IDisposable.Dispose()
		{
			((IDisposable)Bar).Dispose();
			Form.Dispose();
		}
	}
}
