using System;
using System.Drawing;

namespace DravoTec.WinForms.Internal
{
	/// <summary>
	/// The owner of an embedded scroll bar, told when the user moves its position.
	/// </summary>
	public interface IScrollBarContainer
	{
		void UpdateScrollPosition(EmbeddedScrollBar scrollBar);
	}

	/// <summary>
	/// A thin scroll bar its owner paints inside its own area: a drag of the thumb, or a click in
	/// the track, moves Position between 0 and the maximum.
	/// </summary>
	public sealed class EmbeddedScrollBar
	{
		[Flags]
		public enum Flags
		{
			Left		= 0x0001,	// a line separates the bar from what lies left of it
			TabBottom	= 0x0002	// the thumb keeps a line at its bottom
		}

		private const int MinThumb = 6;

		private IScrollBarContainer owner;
		private int position;
		private int max;
		private int length;
		private double ratio;
		private Flags flags;
		private bool visible;
		private Rectangle box;
		private bool tracking;
		private int trackStart;
		private int trackPosition;

		public EmbeddedScrollBar(IScrollBarContainer owner)
		{
			this.owner = owner;
		}

		/// <summary>
		/// Sets the range: visibleRatio of the content shows in length pixels, and Position runs
		/// from 0 to max.
		/// </summary>
		public void Initialize(int length, double visibleRatio, int max, Flags flags)
		{
			this.ratio = visibleRatio;
			this.max = max;
			this.flags = flags;
			this.length = length;
		}

		public int Position
		{
			get {return position;}
			set {position = value;}
		}

		public bool Visible
		{
			get {return visible;}
			set {visible = value;}
		}

		public bool IsActive
		{
			get {return visible && max > 0;}
		}

		public bool Horizontal
		{
			get {return box.Width > box.Height;}
		}

		/// <summary>
		/// Where the bar was last painted.
		/// </summary>
		public Rectangle Box
		{
			get {return box;}
		}

		private int Along(int x, int y)
		{
			return Horizontal ? x - box.X : y - box.Y;
		}

		private int TrackLength
		{
			get {return box.IsEmpty ? length : Horizontal ? box.Width : box.Height;}
		}

		private int ThumbLength
		{
			get {return Math.Min(TrackLength, Math.Max(MinThumb, (int)(TrackLength * ratio)));}
		}

		/// <summary>
		/// The thumb's offset from the start of the track for a position.
		/// </summary>
		private int ThumbOffset(int pos)
		{
			return max <= 0 ? 0 : (TrackLength - ThumbLength) * Math.Max(0, Math.Min(pos, max)) / max;
		}

		public void Paint(IGraphicsEx gx, Color back, Color thumb, ref Rectangle rect)
		{
			box = rect;
			Brush brush = new SolidBrush(back);
			gx.FillRectangle(brush, rect);
			brush.Dispose();
			Pen pen = new Pen(thumb);
			if ((flags & Flags.Left) != 0)
				gx.DrawLine(pen, rect.Left, rect.Top, rect.Left, rect.Bottom - 1);
			Rectangle r = rect;
			if (Horizontal)
			{
				r.X += ThumbOffset(position);
				r.Width = ThumbLength;
			}
			else
			{
				r.Y += ThumbOffset(position);
				r.Height = ThumbLength;
			}
			r.Inflate(-2, 0);
			brush = new SolidBrush(thumb);
			gx.FillRectangle(brush, r);
			brush.Dispose();
			if ((flags & Flags.TabBottom) != 0)
				gx.DrawLine(pen, r.Left - 1, r.Bottom - 1, r.Right, r.Bottom - 1);
			pen.Dispose();
		}

		/// <summary>
		/// A press on the thumb starts a drag; one elsewhere in the track moves the thumb's middle
		/// there first.
		/// </summary>
		public bool OnMouseDown(int x, int y)
		{
			if (!IsActive || !box.Contains(x, y))
				return false;
			int at = Along(x, y), offset = ThumbOffset(position);
			if (at < offset || at >= offset + ThumbLength)
			{
				int room = TrackLength - ThumbLength;
				int pos = room <= 0 ? 0 : (int)Math.Round((double)(at - ThumbLength / 2) * max / room);
				MoveTo(pos);
			}
			trackStart = at;
			trackPosition = position;
			tracking = true;
			return true;
		}

		public bool OnMouseMove(int x, int y)
		{
			if (!tracking)
				return false;
			int room = TrackLength - ThumbLength;
			if (room > 0)
				MoveTo(trackPosition + (int)Math.Round((double)(Along(x, y) - trackStart) * max / room));
			return true;
		}

		public bool OnMouseUp()
		{
			if (!tracking)
				return false;
			tracking = false;
			return true;
		}

		public bool IsTracking()
		{
			return tracking;
		}

		/// <summary>
		/// Ends a drag and puts back the position it started from.
		/// </summary>
		public bool CancelTrack()
		{
			if (!tracking)
				return false;
			tracking = false;
			MoveTo(trackPosition);
			return true;
		}

		private void MoveTo(int pos)
		{
			pos = Math.Max(0, Math.Min(pos, max));
			if (pos == position)
				return;
			position = pos;
			owner.UpdateScrollPosition(this);
		}
	}
}
