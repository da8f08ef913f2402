using System;
using System.Drawing;
using System.Windows.Forms;

namespace DravoTec.WinForms.Internal
{
	/// <summary>
	/// Side of the container a bar is docked to.
	/// </summary>
	public enum DockArea
	{
		Left,
		Top,
		Right,
		Bottom
	}

	/// <summary>
	/// Sides on which the container draws a one-pixel border line around a bar.
	/// </summary>
	[Flags]
	public enum DockBorder
	{
		None	= 0x0000,
		Left	= 0x0001,
		Top		= 0x0002,
		Right	= 0x0004,
		Bottom	= 0x0008
	}

	/// <summary>
	/// What a bar is painted for: the screen, or a print whose rectangle differs from the screen's.
	/// </summary>
	[Flags]
	public enum PaintBar
	{
		Screen	= 0x0000,
		Print	= 0x0001
	}

	/// <summary>
	/// Notifications the container sends to its bars through OnBarEvent.
	/// </summary>
	public enum BarEvent
	{
		ContainerSet,
		SizeChanged,
		GetBestSize,
		ColorChanged
	}

	/// <summary>
	/// Colours the container gives through IAmbientDisplay.GetElementColor.
	/// </summary>
	public enum ElementColor
	{
		Surface		= 0,
		Border		= 3,
		Text		= 8,
		CategoryBar,
		Shade
	}

	/// <summary>
	/// Argument of BarEvent.GetBestSize: the bar writes size from the space available.
	/// </summary>
	public sealed class BarBestSize
	{
		public Size sizeAvail;
		public Size size;

		public BarBestSize(Size available)
		{
			sizeAvail = available;
			size = available;
		}
	}

	/// <summary>
	/// What a bar paints with: the graphics and its client area in container coordinates.
	/// </summary>
	public struct PaintInfo
	{
		public IGraphicsEx gx;
		public Rectangle rClient;
	}

	/// <summary>
	/// Mouse input the container routes to the bar under the pointer, or to the bar holding
	/// capture; points are in container coordinates. The methods answer whether they took the event.
	/// </summary>
	public interface IDockableBarMouse
	{
		bool OnMouseMove(MouseEventArgs e);
		bool OnMouseDown(MouseEventArgs e);
		bool OnMouseUp(MouseEventArgs e);
		void OnMouseEnter();
		void OnMouseLeave();
		void OnMouseHover();
		void OnCancel();
	}

	/// <summary>
	/// A bar hosted by a DockContainer, which lays it out by Dock and ZOrder, paints its background
	/// and border and lets it paint its client area.
	/// </summary>
	public abstract class DockableBar
	{
		// Measures before the bar sits in a container
		private static readonly Bitmap measureImage = new Bitmap(1, 1);

		private ElementColor backElement;
		private DockArea dock;
		private DockBorder border;
		private bool autoSize;
		private bool visible = true;
		private int zOrder;
		internal DockContainer container;
		internal Rectangle bounds;

		protected DockableBar(ElementColor backElement)
		{
			this.backElement = backElement;
		}

		protected abstract bool PaintClient(PaintBar paint, ref PaintInfo paintInfo);

		protected virtual int OnBarEvent(BarEvent barEvent, object objParam)
		{
			return 0;
		}

		protected virtual DockArea DefaultDock
		{
			get {return DockArea.Left;}
		}

		protected virtual DockBorder DefaultDockBorder
		{
			get {return DockBorder.None;}
		}

		/// <summary>
		/// Keeps the bar's docking settings, with DefaultDock and DefaultDockBorder when none were kept.
		/// </summary>
		protected void Serialize(bool saving, IPersistBase pers)
		{
			dock = (DockArea)pers.Serialize("Dock", dock, DefaultDock);
			border = (DockBorder)pers.Serialize("Border", border, DefaultDockBorder);
			if (!saving)
				Relayout();
		}

		internal bool PaintInContainer(PaintBar paint, ref PaintInfo paintInfo)
		{
			return PaintClient(paint, ref paintInfo);
		}

		internal int SendBarEvent(BarEvent barEvent, object objParam)
		{
			return OnBarEvent(barEvent, objParam);
		}

		/// <summary>
		/// The container lays the bars out again before it paints next, so a setting may change
		/// while the bar is in the middle of a change of its own.
		/// </summary>
		private void Relayout()
		{
			if (container != null)
			{
				container.layoutPending = true;
				container.Invalidate();
			}
		}

		public DockArea Dock
		{
			get {return dock;}
			set {dock = value; Relayout();}
		}

		public DockBorder Border
		{
			get {return border;}
			set {border = value; Relayout();}
		}

		public bool AutoSize
		{
			get {return autoSize;}
			set {autoSize = value; Relayout();}
		}

		/// <summary>
		/// Bars are laid out from the lowest ZOrder outwards in.
		/// </summary>
		public int ZOrder
		{
			get {return zOrder;}
			set {zOrder = value; Relayout();}
		}

		/// <summary>
		/// False until the bar sits in a container.
		/// </summary>
		public bool Visible
		{
			get {return visible && container != null;}
			set {visible = value; Relayout();}
		}

		public bool Capture
		{
			get {return container != null && container.captureBar == this;}
			set
			{
				if (container != null)
					container.SetCapture(this, value);
			}
		}

		public Color BackColor
		{
			get {return container == null ? SystemColors.Control : container.GetElementColor(backElement);}
		}

		/// <summary>
		/// The container control, null until the bar is added.
		/// </summary>
		public Control Control
		{
			get {return container;}
		}

		public IAmbientDisplay Ambient
		{
			get {return container;}
		}

		/// <summary>
		/// The client area in container coordinates: the bar's area less its border lines.
		/// </summary>
		public Rectangle PaintRectangle
		{
			get
			{
				Rectangle r = bounds;
				if (r.IsEmpty)
					return r;
				if ((border & DockBorder.Left) != 0)
				{
					r.X += 1;
					r.Width -= 1;
				}
				if ((border & DockBorder.Top) != 0)
				{
					r.Y += 1;
					r.Height -= 1;
				}
				if ((border & DockBorder.Right) != 0)
					r.Width -= 1;
				if ((border & DockBorder.Bottom) != 0)
					r.Height -= 1;
				return r;
			}
		}

		public void Repaint()
		{
			if (container != null)
				container.Invalidate(bounds);
		}

		/// <summary>
		/// Graphics on the container; before there is one, on a bitmap for measuring.
		/// </summary>
		public IGraphicsEx CreateGraphics()
		{
			if (container != null)
				return new GraphicsEx(container.CreateGraphics());
			return new GraphicsEx(Graphics.FromImage(measureImage));
		}
	}
}
