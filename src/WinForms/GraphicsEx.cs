using System;
using System.Drawing;

namespace DravoTec.WinForms.Internal
{
	/// <summary>
	/// The drawing calls the bars make, on a Graphics the object owns and disposes.
	/// </summary>
	public interface IGraphicsEx : IDisposable
	{
		Graphics Graphics { get; }
		Region Clip { get; set; }

		/// <summary>
		/// The object being drawn, for hit test purposes; null when none.
		/// </summary>
		object CurrentObject { get; set; }

		void DrawLine(Pen pen, int x1, int y1, int x2, int y2);
		void DrawRectangle(Pen pen, int x, int y, int width, int height);
		void DrawPolygon(Pen pen, Point[] points);
		void FillPolygon(Brush brush, Point[] points);
		void FillRectangle(Brush brush, Rectangle rect);
		void FillRectangle(Brush brush, int x, int y, int width, int height);
		void DrawString(string s, Font font, Brush brush, Rectangle layout, StringFormat format);
		void DrawString(string s, Font font, Brush brush, float x, float y, StringFormat format);
		void DrawImage(Image image, int x, int y);
		SizeF MeasureString(string s, Font font);
	}

	public class GraphicsEx : IGraphicsEx
	{
		private Graphics graphics;
		private object currentObject;

		public GraphicsEx(Graphics graphics)
		{
			this.graphics = graphics;
		}

		public Graphics Graphics
		{
			get {return graphics;}
		}

		public Region Clip
		{
			get {return graphics.Clip;}
			set {graphics.Clip = value;}
		}

		public object CurrentObject
		{
			get {return currentObject;}
			set {currentObject = value;}
		}

		public void DrawLine(Pen pen, int x1, int y1, int x2, int y2)
		{
			graphics.DrawLine(pen, x1, y1, x2, y2);
		}

		public void DrawRectangle(Pen pen, int x, int y, int width, int height)
		{
			graphics.DrawRectangle(pen, x, y, width, height);
		}

		public void DrawPolygon(Pen pen, Point[] points)
		{
			graphics.DrawPolygon(pen, points);
		}

		public void FillPolygon(Brush brush, Point[] points)
		{
			graphics.FillPolygon(brush, points);
		}

		public void FillRectangle(Brush brush, Rectangle rect)
		{
			graphics.FillRectangle(brush, rect);
		}

		public void FillRectangle(Brush brush, int x, int y, int width, int height)
		{
			graphics.FillRectangle(brush, x, y, width, height);
		}

		public void DrawString(string s, Font font, Brush brush, Rectangle layout, StringFormat format)
		{
			graphics.DrawString(s, font, brush, layout, format);
		}

		public void DrawString(string s, Font font, Brush brush, float x, float y, StringFormat format)
		{
			graphics.DrawString(s, font, brush, x, y, format);
		}

		public void DrawImage(Image image, int x, int y)
		{
			graphics.DrawImage(image, x, y, image.Width, image.Height);
		}

		public SizeF MeasureString(string s, Font font)
		{
			return graphics.MeasureString(s, font);
		}

		public void Dispose()
		{
			graphics.Dispose();
		}
	}
}
