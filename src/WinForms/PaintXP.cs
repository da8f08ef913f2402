using System;
using System.Drawing;

namespace DravoTec.WinForms.Internal
{
	/// <summary>
	/// How an image cell is lit: Hilite for the hot look, Image to paint the plain background back.
	/// </summary>
	[Flags]
	public enum HiliteFlags
	{
		Hilite	= 0x0001,
		Image	= 0x0002
	}

	[Flags]
	public enum CommandStates
	{
		Enabled		= 0x0001,
		Selected	= 0x0002
	}

	/// <summary>
	/// What PaintImage paints with; owns its brush.
	/// </summary>
	public sealed class CommandPaint : IDisposable
	{
		public Brush brushBack;
		public int imageGap;

		public void Dispose()
		{
			if (brushBack != null)
				brushBack.Dispose();
			brushBack = null;
		}
	}

	/// <summary>
	/// Paints the cells of an image strip with hot and selected looks.
	/// </summary>
	public interface IUIPaint
	{
		void SetImage(Image image, int cellWidth, int cellHeight);
		Size CalcSize(int gap);
		void PaintImage(IGraphicsEx gx, int index, HiliteFlags hilite, CommandStates states, ref Rectangle rect, ref CommandPaint commandPaint);
	}

	public class PaintXP : IUIPaint
	{
		private Image image;
		private Size cell;

		public void SetImage(Image image, int cellWidth, int cellHeight)
		{
			this.image = image;
			cell = new Size(cellWidth, cellHeight);
		}

		/// <summary>
		/// One cell with gap pixels on each side; a negative gap adds none.
		/// </summary>
		public Size CalcSize(int gap)
		{
			gap = Math.Max(gap, 0);
			return new Size(cell.Width + 2 * gap, cell.Height + 2 * gap);
		}

		/// <summary>
		/// Paints the background of rect, cell index (none for -1) centred in it, then the highlight.
		/// </summary>
		public void PaintImage(IGraphicsEx gx, int index, HiliteFlags hilite, CommandStates states, ref Rectangle rect, ref CommandPaint commandPaint)
		{
			if ((hilite & HiliteFlags.Image) != 0 && commandPaint.brushBack != null)
				gx.FillRectangle(commandPaint.brushBack, rect);
			if (index != -1 && image != null)
			{
				Rectangle dest = new Rectangle(rect.X + (rect.Width - cell.Width) / 2, rect.Y + (rect.Height - cell.Height) / 2, cell.Width, cell.Height);
				gx.Graphics.DrawImage(image, dest, index * cell.Width, 0, cell.Width, cell.Height, GraphicsUnit.Pixel);
			}
			if ((hilite & HiliteFlags.Hilite) == 0 && (states & CommandStates.Selected) == 0)
				return;
			// The hot and selected looks lie over the cell
			Color hi = SystemColors.Highlight;
			Brush brush = new SolidBrush(Color.FromArgb((states & CommandStates.Selected) != 0 ? 112 : 56, hi));
			Pen pen = new Pen(hi);
			gx.FillRectangle(brush, rect);
			gx.DrawRectangle(pen, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
			pen.Dispose();
			brush.Dispose();
		}
	}
}
