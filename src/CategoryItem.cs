/*
 * A CategoryItem holds one leaf entry of a category list: its text, picture index, tag, parent,
 * owning list and a set of state bits. The owning list drives it: Paint records the item's
 * vertical position, caches the measured text width and draws the row highlight, text, icon and
 * check box through the shared CategoryPaint. DetectMouse later maps a point back to the icon,
 * check box or text area using the same paint geometry. Setting Text clears the cached width so
 * the next Paint measures again. The explicit interface members route check commands, strings and
 * post-back links through the owning list's category bar, so they need OwnerList, which the
 * internal constructor sets.
 */
namespace DravoTec.WinForms.CategBar
{
	using System;
	using System.Drawing;

	using DravoTec.WinForms.Internal;
	using DravoTec.WinForms.CategBar.Internal;

    /// <summary>
    /// The <see cref="CategoryItem"/> class encapsulates a non-branching tree object in a <see cref="CategBar"/> control.
    /// </summary>
    /// <seealso cref="CategBar"/>
    /// <seealso cref="CategoryItems"/>
	public class CategoryItem : ICategoryObject, IUIObject
	{
		#region Public ENUM Definitions

        // sequential data depends on order of these items
		public enum Click
		{
			/// <summary>
			/// DetectMouse here only returns None, Icon, Check or Text; Plus and Children come from
			/// other code.
			/// </summary>
			None,
            Icon,
            Text,
            Plus,
            Children,
            Check
		};

		/// <summary>
		/// Single-bit values combined in StateBits; a new item starts with only Selectable set, so
		/// it is closed, unchecked and has no check box.
		/// </summary>
		[Flags]
		public enum Flags
		{
            Open =          0x0001,
            Checked =       0x0002,
            CheckBox =      0x0004,
            Selected =      0x0008,
            Selectable =    0x0010,
            Selector =		0x0020,
            OwnerDraw =     0x0040
		};

		#endregion

		#region Internal Fields
		/// <summary>
		/// -1 means no picture, so CalcMinSize adds no width and Paint draws no image unless
		/// OwnerDraw is set; an int field starts at 0, so a new item shows picture 0 until changed.
		/// </summary>
		internal int PictureIndex;
		internal string ItemText;
		internal object TagValue;
		internal CategoryItem ParentItem;
		internal CategoryList OwnerList;
		/// <summary>
		/// Cached pixel width of ItemText; 0 means not measured yet, and Paint measures and stores
		/// it then.
		/// </summary>
		internal int TextWidth;
		internal Flags StateBits;
		/// <summary>
		/// Top Y of the item as last painted, set by Paint and exposed through Location with X
		/// fixed at 0.
		/// </summary>
		internal int VerticalPosition;
		#endregion

		#region Public Constructors
        /// <summary>
        /// Constructs a new CategoryItem object.
        /// </summary>
        public CategoryItem()
		{
			StateBits = Flags.Selectable;
		}

        internal CategoryItem(CategoryList list, CategoryItem parent)
            : this()
		{
			OwnerList = list;
			ParentItem = parent;
		}
		#endregion

		#region Public Properties

		/// <summary>
        /// Gets or sets the displayed text of a category item.
        /// </summary>
        public string Text
		{
			get { return ItemText; } 
			set 
			{
				ItemText = value;
				// Clearing the cached width makes the next Paint remeasure the new text.
				TextWidth = 0;
			}
		}

        /// <summary>
        /// Gets or sets the picture of a category item. Set this to -1 if no picture should be displayed
        /// </summary>
        public int Picture
		{
			get { return PictureIndex; } 
			set { PictureIndex = value;}
		}

        /// <summary>
        /// Gets or sets the tag of a category item.
        /// </summary>
		public object Tag
		{
			get { return TagValue; } 
			set { TagValue = value; }
		}

        /// <summary>
        /// Gets or sets a value determining if a category item has a check mark next to it.
        /// </summary>
		public bool Checked
		{
			get { return ((StateBits & Flags.Checked) != 0); } 
			set
			{
				if (value) StateBits |= Flags.Checked;
				else StateBits &= ~Flags.Checked;
			}
		}

        /// <summary>
        /// Gets or sets a value determining if a category item can display a check box.
        /// </summary>
		public bool CheckBox
		{
			get { return ((StateBits & Flags.CheckBox) != 0); } 
			set
			{
				if (value) StateBits |= Flags.CheckBox;
				else StateBits &= ~Flags.CheckBox;
			}
		}

        /// <summary>
        /// Gets the parent node of the category item.
        /// </summary>
        public ICategoryObject Parent
		{
            get { return ParentItem; }
		}

        /// <summary>
        /// Gets the <see cref="CategoryList"/> containing this category item.
        /// </summary>
		public CategoryList List
		{
			get { return OwnerList; }
		}

        /// <summary>
        /// Gets or sets a value determining whether a category item can be selected.
        /// </summary>
		public bool Selectable
		{
            get { return ((StateBits & Flags.Selectable) != 0); }
            set
            {
                if (value) StateBits |= Flags.Selectable;
                else StateBits &= ~Flags.Selectable;
            }
		}
        #endregion

        #region ICategoryObject Members

        /// <summary>
        /// Forwards to the protected virtual method so derived items can change the minimum size.
        /// </summary>
        Size ICategoryObject.CalcMinSize(IGraphicsEx gx, Font font, String text)
        {
            return CalcMinSize(gx, font, text);
        }

        #endregion

        #region Protected Properties
        protected Flags StateFlags
        {
            get { return StateBits; }
            set { StateBits = value; }
        }

        protected Point Location
		{
            get { return new Point(0, VerticalPosition); }
		}
        #endregion

        #region Protected Methods
        /// <summary>
        /// Empty hook; derived items override it to react to clicks on their parts.
        /// </summary>
        protected internal virtual void HandleClick(Point point, int itemLocation, Click click, CategoryPaint paint)
		{
		}

		protected internal virtual void Recalculate(CategoryPaint paint, bool force)
		{
		}
        // default implementation to detect mouse state
		protected internal virtual CategoryItem.Click DetectMouse(Point point, Point itemPosition, CategoryPaint paint)
        {
			Rectangle rc;
			// Right edge of the previous hit area, or -1 if none; the next area is stretched left
			// to start there, so clicks in the gap between areas still count.
			int areaPos = -1;

			if (!paint.imageSize.IsEmpty)
			{
				rc = paint.GetIconRect (itemPosition, this);
                rc.Height += 1;			// image is sometimes 1px shorter
				if (rc.Contains (point)) return Click.Icon;

				// image is here
				areaPos = rc.Right;
			}

			if ((StateBits & Flags.CheckBox) != 0)
			{
				rc = paint.GetCheckRect (itemPosition, this);

				// adapt to area rect
				if (areaPos != -1)
				{
					// Example: icon rect ends at 20 and check rect starts at 24, so delta is 4, X
					// becomes 20 and Width grows by 4, leaving the right edge unchanged.
					int delta = rc.X - areaPos;
					rc.X      -= delta;
					rc.Width  += delta;
				}

				if (rc.Contains (point)) return Click.Check;
				areaPos = rc.Right;
			}
			else areaPos = -1;

			rc = paint.GetTextRect (itemPosition, this);

			// adapt to area rect
			if (areaPos != -1)
			{
				int delta = rc.X - areaPos;
				rc.X      -= delta;
				rc.Width  += delta;
			}

			if (rc.Contains (point))
				return Click.Text;

			return Click.None;
		}

		// paint helper functions
		protected virtual Size CalcMinSize (IGraphicsEx gx, Font font, String text)
		{
            SizeF sizeF = gx.MeasureString(text, font);
            Size  size  = sizeF.ToSize();

            // A check box adds 20 px and a picture 13 px; text 50 px wide with both gives 83.
            if ((StateBits & Flags.CheckBox) != 0)
            {
                size.Width += 20;
            }
			if (PictureIndex != -1)
			{
				size.Width += 13;
			}
			return size;
		}

		protected internal virtual int GetHeight (CategoryPaint paint, int nItem, bool bForce)
		{
			return paint.itemHeight;
		}

		protected internal virtual int Paint (IGraphicsEx gx, Point pt, int nItem, bool hot, CategoryPaint catPaint, ColorButton clrButton, CategoryPaint.PaintFlags paintFlags)
		{
			Size size;

			// Stored before drawing so Location reflects the latest paint.
			this.VerticalPosition = pt.Y;

            // get width of text as necessary. This is reset when the text changes
			if (TextWidth == 0)
			{
				SizeF sizeF = gx.MeasureString(ItemText, catPaint.font);
                size        = sizeF.ToSize();
				TextWidth = size.Width;
			}

			Rectangle rc, rcArea;
			CommandStates cs = 0;
			HiliteFlags hiFlag = 0;
			Brush foreBrush;

			// hilite handling
			if ((paintFlags & CategoryPaint.PaintFlags.HiliteOn) != 0)
				hiFlag |= HiliteFlags.Hilite;
			else if ((paintFlags & CategoryPaint.PaintFlags.HiliteOff) != 0)
				hiFlag |= HiliteFlags.Image;

			if ((StateBits & Flags.Selected) != 0)
				cs |= CommandStates.Selected;

			if ((StateBits & Flags.Selector) != 0)
				cs |= CommandStates.Enabled;

			// highlighted or selected rows are painted across the whole row
			if ((hiFlag != 0 || (cs & CommandStates.Selected) != 0) && (catPaint.stateFlags & CategoryPaint.Flags.FullRow) != 0)
			{
				Rectangle rcRow = catPaint.paintBounds;
				rcRow.Y = pt.Y;
				rcRow.Height = catPaint.itemHeight - catPaint.interGap - 1;

				rcRow.X += 2;
				rcRow.Width -= 4;

				catPaint.uiPainter.PaintImage (gx, -1, hiFlag, cs, ref rcRow, ref catPaint.commandPaint);

				// The row fill already shows the state, so the icon is painted without highlight
				// or selection, and text is forced because the fill covered it.
				hiFlag = 0;
				cs &= ~CommandStates.Selected;
				paintFlags |= CategoryPaint.PaintFlags.Text;
			}

			rc = catPaint.GetTextRect (pt, this);

			if ((paintFlags & CategoryPaint.PaintFlags.Text) != 0)
			{
				if ((paintFlags & CategoryPaint.PaintFlags.EraseText) != 0)
					gx.FillRectangle (catPaint.backBrush, rc);

				// text color
				if (hot && (catPaint.stateFlags & CategoryPaint.Flags.LinkText) != 0)
					foreBrush = new SolidBrush (catPaint.linkColor);
				else
					foreBrush = catPaint.textBrush;

				gx.DrawString(ItemText,catPaint.font,foreBrush,rc.X,rc.Y,CategoryPaint.stringFormat);

				// Only the link brush made above is disposed; the shared text brush belongs to
				// CategoryPaint.
				if (foreBrush != catPaint.textBrush)
					foreBrush.Dispose();
			}

			if ((paintFlags & CategoryPaint.PaintFlags.Icon) != 0 && catPaint.uiPainter != null)
			{
				rcArea = catPaint.GetIconRect (pt, this);

				if ((StateBits & Flags.OwnerDraw) != 0)
				{
					// Paints the icon background with no image, then lets the category bar draw
					// the owner-drawn content in that area.
					catPaint.uiPainter.PaintImage (gx, -1, hiFlag, cs, ref rcArea, ref catPaint.commandPaint);
					this.OwnerList.categoryBar.SendPaint (gx, rcArea, this, catPaint);
				}
				else if (PictureIndex != -1)
					catPaint.uiPainter.PaintImage (gx, PictureIndex, hiFlag, cs, ref rcArea, ref catPaint.commandPaint);
			}

			// checkbox
			if ((StateBits & Flags.CheckBox) != 0)
			{
				int x, y;
				rcArea = catPaint.GetCheckRect (pt, this);
				gx.CurrentObject = this;		// for hit test purposes
				gx.FillRectangle (Brushes.White, rcArea);
				gx.CurrentObject = null;
				gx.DrawRectangle (catPaint.borderPen, rcArea.Left, rcArea.Top, rcArea.Width, rcArea.Height);

				if ((StateBits & Flags.Checked) != 0)
				{
					// Centers the 7 px check bitmap, plus 1; a 13 px box at Left 100 gives x = 100
					// + 3 + 1 = 104.
					x = rcArea.Left + (rcArea.Width  - 7) / 2 + 1;
					y = rcArea.Top  + (rcArea.Height - 7) / 2 + 1;

					gx.DrawImage (CategoryList.CheckBitmap,x,y);
				}
			}
			// The row height is fixed by CategoryPaint, whatever was drawn.
			return catPaint.itemHeight;
		}
		protected void RecalcList (bool full, bool update, bool force)
		{
			OwnerList.RefreshLayout(full, update, force);
		}
		/// <summary>
		/// Wraps the owning list's hit test so derived items get the item index, location index and
		/// click part together.
		/// </summary>
		protected DetectInfo DetectList(Point pt, CategoryItems list, int firstIndex, CategoryPaint paint)
		{
			DetectInfo di = new DetectInfo();
			di.ItemDetectedIndex = OwnerList.DetectItemAt(pt.X, pt.Y, list, firstIndex, paint, out di.ItemLocationIndex, out di.ClickState);
			return di;
		}
		protected void RecalcPaint (CategoryPaint paint, bool smallImages, bool force)
		{
			// Rebuilds the given paint state from the list's small or large image paint and its
			// font.
			paint.Recalculate(OwnerList.GetPaint(smallImages), OwnerList.Font, force);
		}
        /// <exclude />
		protected CategoryPaint.PaintFlags ListPaintFlags
		{
            get { return OwnerList.paint.paintFlags; }
            set
            {
                // Changing what gets painted triggers a full layout refresh; the state flags
                // setter below does not refresh.
                OwnerList.paint.paintFlags = value;
                OwnerList.RefreshLayout(true, false, false);
            }
		}
        /// <exclude />
        protected CategoryPaint.Flags StatePaintFlags
		{
			get	{ return OwnerList.paint.stateFlags; }
			set	{ OwnerList.paint.stateFlags = value; }
		}
		#endregion

		#region IUIObject Members

		int IUIObject.GetCommandMenu()
		{
			return -1;
		}

		void IUIObject.OnCommandEvent (Object sender, CommandsEventArgs e, ref Boolean handled)
		{
			switch (e.nID)
			{
			// Only command -1 is handled: it toggles the check mark and reports a Check event for
			// this item to the category bar; other IDs leave handled untouched.
			case -1:
				this.Checked = !this.Checked;
				this.OwnerList.categoryBar.SendClick (this.OwnerList.Category, this, CategoryEvent.Check, 0, 0);
				handled = true;
				break;
			}
		}

		String IUIObject.GetString (UIString id)
		{
			switch(id)
			{
			case UIString.Text:			return ItemText;
			// The subject is "I," followed by this item's index in the owning list's Items.
			case UIString.Subject:		return "I," + this.OwnerList.Items.IndexOf (this);
			}

			return null;
		}

		object IUIObject.GetValue (UIValue id)
		{
			switch(id)
			{
			case UIValue.PostBack:
			{
				// A new Link is built on each request, bound to this item and the bar's link host,
				// and marked for post-back.
				Link link = new Link();
				link.Init(this, this.OwnerList.categoryBar.LinkHost, true);
				link.PostBack = true;
				return link;
			}

			case UIValue.Extensions:	return this.OwnerList.categoryBar.OwnerExtension;
			}

			return null;
		}

		/// <summary>
		/// Plain items do no mouse tracking of their own.
		/// </summary>
		bool IUIObject.MouseTrack(int x, int y)
		{
			return false;
		}
    
		#endregion

        #region IHitTestElement Members

        object IHitTestElement.ContextData
        {
            // Hit testing supplies no extra context for a plain item.
            get { return null; }
        }

        HitType IHitTestElement.HitType
        {
            get { return HitType.CategBarItem; }
        }

        #endregion
    }
}
