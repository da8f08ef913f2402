/*
 * Computes and caches the layout of items in a category list and holds the drawing resources for
 * one paint pass. The list mode selects layout flags. Recalculate turns the font height, the image
 * size and those flags into offsets for image, text and check box, plus one item height. The
 * Get...Rect methods add those offsets to an item's origin. Every paint must be wrapped in
 * BeginPaint and EndPaint: BeginPaint creates brushes, a pen and an optional clip, and EndPaint
 * disposes them and puts back the earlier clip.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CW = DravoTec.WinForms;
using CWI = DravoTec.WinForms.Internal;
using CBI = DravoTec.WinForms.CategBar.Internal;
using System.Runtime.InteropServices;

namespace DravoTec.WinForms.CategBar.Internal
{
	/// <summary>
	/// Provides painting & layout for category items
	/// </summary>

	[ComVisible(false)]
	public sealed class CategoryPaint
	{
		/// <summary>
		/// This gap is handed to uiPainter.CalcSize and to the command painter; the Mode setter
		/// makes it -1 in icon view and 0 in list view.
		/// </summary>
		int imgTextGap;
		int textCenterFactor;

		/// <summary>
		/// Assigning through Mode also sets the layout flags and gaps; Dirty keeps NeedsRecalc true
		/// until Recalculate has run.
		/// </summary>
		public CategoryPaint (CategoryList list, CategoryListMode mode)
		{
			this.list = list;
			this.Mode = mode;
			this.stateFlags |= Flags.Dirty;
			this.paintFlags = PaintFlags.Full;
			ColorCheck = SystemColors.ControlDark;
		}

		public int FontHeight
		{
			get { return fontHeight; }
		}

		public Size SizeImage
		{
			get { return imageSize; }
		}

		public Size SizeImageExtra
		{
			get { return sizeImageExtra; }
			set { sizeImageExtra = value; }
		}

		public int ItemHeight
		{
			get { return itemHeight; }
		}

		public int InterGap
		{
			get { return interGap; }
			set { interGap = value; }
		}

		public Color ColorLink
		{
			get { return linkColor; }
			set { linkColor = value; }
		}

		public Color ColorBack
		{
			get { return backColor; }
			set { backColor = value; }
		}

		public Rectangle Rectangle
		{
			get { return itemRect; }
			set { itemRect = value; }
		}

		public Flags StateFlags
		{
			get { return stateFlags; }
			set { stateFlags = value; }
		}

		/// <summary>
		/// Replaces only the bits under ModeMask, so state bits such as Selected or MultiHeight
		/// survive a mode switch.
		/// </summary>
		public CategoryListMode Mode
		{
			get { return mode; }
			set 
			{
				this.mode = value;
				this.stateFlags &= ~Flags.ModeMask;
				this.stateFlags |= ModeToFlags (value);
				switch (this.mode)
				{
					case CategoryListMode.IconView:
						interGap = 4;
						imgTextGap = -1;
						break;

					case CategoryListMode.ListView:
						interGap = 0;
						imgTextGap = 0;
						break;
				}
			}
		}

		public CW.Internal.IUIPaint InterfacePainter
		{
			get { return uiPainter; }
			set { uiPainter = value; }
		}

		public Font Font
		{
			get { return font; }
		}

		public ICategoryBarPainter Painter
		{
			get { return painter; }
			set { painter = value; }
		}

		public CategoryList List
		{
			get { return list; }
			set { list = value; }
		}

		public int ImageGap 
		{
			get { return imgTextGap; }
			set { imgTextGap = value; }
		}

		public Color ColorCheck {
			get {return checkColor;}
			set {checkColor = value;}
		}

		/// <summary>
		/// Each call must be matched by EndPaint, which disposes what is created here and restores
		/// the clip saved from gx.
		/// </summary>
		public void BeginPaint (CWI.IGraphicsEx gx, CategoryList list, Rectangle rClip)
		{
			this.list = list;
			commandPaint= new CWI.CommandPaint();
			commandPaint.brushBack = new SolidBrush(this.list.BackColor);
			commandPaint.imageGap = imgTextGap;
			this.font = this.list.Font;
			this.textBrush = new SolidBrush (Color.Black);
			this.painter = this.list.CategoryBar.Painter;
			backBrush = new SolidBrush (this.list.BackColor);
			borderPen = new Pen (ColorCheck, 1.0f);

			if (rClip.IsEmpty)
				clipRegion = null;
			else
			{
				// Widens the clip by one pixel in each dimension, so a 10x10 rectangle becomes an
				// 11x11 region.
				rClip.Width ++;
				rClip.Height ++;
				clipRegion = new Region (rClip);
				clipRegionSave = gx.Clip;
				gx.Clip = clipRegion;
			}
		}

		public void EndPaint (CWI.IGraphicsEx gx)
		{
			commandPaint.Dispose();
			textBrush.Dispose();
			borderPen.Dispose();
			if (backBrush != null)
				backBrush.Dispose();
			if (clipRegion != null)
			{
				gx.Clip = clipRegionSave;
				clipRegion.Dispose();
			}
		}

		/// <summary>
		/// Indexes by the enum's integer value: ListView (0) maps to ImgSmall, and IconView (1) to
		/// TextCenterX, ImgCenterX and TextImgY, all inside ModeMask. Any other value throws
		/// IndexOutOfRangeException.
		/// </summary>
		public Flags ModeToFlags (CategoryListMode mode)
		{
			Flags[] modeFlags =
			{
				Flags.ImgSmall,		// List
				Flags.TextCenterX | Flags.ImgCenterX | Flags.TextImgY	// Icon
			};
			return modeFlags[(int)mode];
		}

		/// <summary>
		/// With no bar to borrow graphics from, the method returns early unless force is set, and
		/// Dirty stays on; with force set, it measures with a temporary Label instead.
		/// </summary>
		public void Recalculate (CW.Internal.IUIPaint uiPaint, Font font, bool force)
		{
			this.uiPainter = uiPaint;
			CWI.IGraphicsEx gx;
			Label label = null;

			if (this.list != null && this.list.categoryBar != null)
				gx = this.list.categoryBar.CreateGraphicsExt (null);
			else
			{
				if (!force)
					return;

				// The Label only supplies a screen Graphics for font measurement; it is disposed
				// after the Graphics.
				label = new Label ();
				Graphics g = label.CreateGraphics ();
				gx = new CWI.GraphicsEx (g);
			}

			// Truncated font height plus two pixels, so a 15.6 pixel font gives 17.
			fontHeight = (int)font.GetHeight (gx.Graphics) + 2;

			gx.Dispose();
			if (label != null)
				label.Dispose ();

			// The image size is zero unless Icon painting is on and a UI painter is set; the width
			// is then made equal to the height, so the image area is square.
			imageSize = (this.uiPainter == null || (paintFlags & PaintFlags.Icon) == 0) ? new Size() :
			this.uiPainter.CalcSize (imgTextGap);

			imageSize.Width = imageSize.Height;

			imageSpot = new Point (0, 0);

			if ((stateFlags & Flags.ImgCenterX) != 0)
			{
				// Centering example: a 100 wide item and a 32 pixel image with no extra size give
				// X = 34.
				imageSpot.X = (itemRect.Width - imageSize.Width) / 2;
				imageSpot.X -= sizeImageExtra.Width / 2;
			}
			else
				imageSpot.X = 2;

			// When text goes under the image, the height is both stacked plus two pixels;
			// otherwise the taller of font and image sets the height and the shorter one is
			// centered. With fontHeight 17 and a 32 pixel image in icon view, itemHeight is 51 and
			// text starts at Y 34.
			if ((stateFlags & Flags.TextImgY) != 0)
			{
				imageSpot.Y = 1;
				itemHeight = fontHeight + imageSize.Height + 2;
			}
			else if (fontHeight > imageSize.Height)
			{
				imageSpot.Y = (fontHeight - imageSize.Height) / 2;
				itemHeight = fontHeight;
			}
			else
			{
				itemHeight = imageSize.Height;
				imageSpot.Y = 0;
			}

			textSpot = new Point (0, 0);

			if ((stateFlags & Flags.TextCenterX) != 0)
			{
				// textCenterFactor is 0 or 1 in GetTextRect, shifting text left by half its width
				// only when centered.
				textCenterFactor = 1;
				textSpot.X = itemRect.Width / 2;
			}
			else
			{
				textCenterFactor = 0;
				textSpot.X = imageSize.Width + imageSpot.X;
			}

			if ((stateFlags & Flags.TextImgY) != 0)
				textSpot.Y = imageSpot.Y + imageSize.Height + 1;
			else
				textSpot.Y = Math.Max (0, (itemHeight - fontHeight) / 2);

			checkedTextSpot = textSpot;

			// In list view the check box sits where text would start, and text moves 13 right to
			// clear the 10-pixel box drawn 2 pixels in; centered text keeps its spot, and
			// GetCheckRect places the box relative to the text.
			if ((stateFlags & Flags.TextCenterX) != 0)
				checkSpot = new Point (0, textSpot.Y);
			else
			{
				checkSpot = textSpot;
				checkedTextSpot.X += 13;
			}

			// The gap is folded into itemHeight, so icon-view rows are 4 pixels taller; Dirty is
			// cleared only here, after a full pass.
			itemHeight += interGap;
			stateFlags &= ~Flags.Dirty;
		}

		public Rectangle GetIconRect (Point point, CategoryItem item)
		{
			int width = imageSize.Width;

			// Selector items get 12 more pixels of width beside the image.
			if ((item.StateBits & CategoryItem.Flags.Selector) != 0)
				width += 12;

			return new Rectangle (
				point.X + imageSpot.X, 
				point.Y + imageSpot.Y, 
				width,
				imageSize.Height
				);
		}

		public Rectangle GetCheckRect (Point point, CategoryItem item)
		{
			// Icon view puts a 10x10 box 13 left of the centered text, so text at X 40 gets a box
			// from 27 to 37.
			if ((stateFlags & Flags.TextCenterX) == 0)

				return new Rectangle (
					point.X + checkSpot.X + 2, 
					point.Y + checkSpot.Y + 1, 
					10,
					10
					);

			else
			{
				Rectangle r = GetTextRect (point, item);

				r.X -= 13;
				r.Y += 2;
				r.Width = 10;
				r.Height = 10;

				return r;
			}
		}

		public Rectangle GetTextRect (Point pt, CategoryItem item)
		{
			int x, y;
			if ((item.StateBits & CategoryItem.Flags.CheckBox) != 0 && (stateFlags & Flags.TextCenterX) == 0)
			{
				x = pt.X + checkedTextSpot.X;
				y = pt.Y + checkedTextSpot.Y;
			}
			else
			{
				x = pt.X + textSpot.X;
				y = pt.Y + textSpot.Y;
			}

			// Width times textCenterFactor over two is 0 in list view; in icon view a 40 wide text
			// is moved 20 left of the center.
			return new Rectangle (x - item.TextWidth * textCenterFactor / 2, y, item.TextWidth, fontHeight);
		}

		public bool NeedsRecalc
		{
			get 
			{
				return ((stateFlags & Flags.Dirty) != 0 ||
					((paintFlags & PaintFlags.Icon) != 0 && imageSize.IsEmpty));
			}
		}

		/// <summary>
		/// Needs a current itemHeight; sets MultiHeight if any item's height differs from it, and
		/// leaves the bit clear for an empty list.
		/// </summary>
		public void RecalcMultiHeight (CategoryItems list)
		{
			stateFlags &= ~Flags.MultiHeight;

			int index = 0;
			foreach (CategoryItem ci in list)
			{
				if (ci.GetHeight (this, index, true) != itemHeight)
					stateFlags |= Flags.MultiHeight;
				index ++;
			}
		}

		/// <summary>
		/// Flags used to control various aspects of painting
		/// </summary>
		[Flags]
		public enum Flags
		{
			ImgSmall	= 0x0001,
			TextImgY	= 0x0008,	// positions text under icon/image

			TextCenterX	= 0x0002,	// centers text in the available display area
			ImgCenterX	= 0x0004,	// centers images in the available display area

			/// <summary>
			/// Covers exactly the four layout bits that ModeToFlags can set; the Mode setter clears
			/// it before applying a new mode.
			/// </summary>
			ModeMask	= 0x000F,	// the mode of display

			MultiHeight	= 0x0010,	// multiple item heights possible
			Dirty		= 0x0020,	// paint object needs reset
			MouseText	= 0x0040,	// mouse is over item text
			MouseCursor	= 0x0080,	// mouse cursor is over item

			ShowSelected	= 0x0100,	// show selected flag
			Selected	= 0x0200,	// item is selected
			FullRow		= 0x0400,
			LinkText	= 0x0800,
		}

		[Flags]
			public enum PaintFlags
		{
			Text		= 0x0001,
			Icon		= 0x0002,
			Children	= 0x0004,
			Full		= 0x0007,

			EraseText	= 0x0010,
			HiliteOn	= 0x0020,
			HiliteOff	= 0x0040,
			Dirty		= 0x0080,
			HasMultiHeight	= 0x0100
		}

		/// <summary>
		/// Shared by all instances; the static constructor sets near alignment once.
		/// </summary>
		internal static StringFormat stringFormat = new StringFormat();

		static CategoryPaint()
		{
			stringFormat.Alignment = StringAlignment.Near;
		}


		/// <summary>
		/// Offsets from an item's top-left corner, filled in by Recalculate.
		/// </summary>
		private Point textSpot;
		private Point imageSpot;
		private Point checkSpot;
		private Point checkedTextSpot;

		internal int fontHeight;
		internal Size imageSize;
		internal int itemHeight;
		internal int interGap;

		internal Color linkColor;
		internal Color backColor;
		internal Color checkColor;
		internal Rectangle itemRect;
		internal Rectangle paintBounds;

		internal Flags stateFlags;
		internal CategoryListMode mode;

		internal CW.Internal.IUIPaint uiPainter;
		internal ICategoryBarPainter painter;

		private Size sizeImageExtra;


		internal Font font;
		internal Brush textBrush;
		internal Brush backBrush;
		internal CategoryList list;
		internal Pen borderPen;
		internal CW.Internal.CommandPaint commandPaint;
		internal CategoryPaint.PaintFlags paintFlags;

		/// <summary>
		/// clipRegionSave holds the caller's clip only between a BeginPaint with a non-empty
		/// rectangle and its EndPaint.
		/// </summary>
		System.Drawing.Region clipRegion;
		System.Drawing.Region clipRegionSave;
	}
}
