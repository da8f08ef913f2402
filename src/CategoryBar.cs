/*
 * Lays out, paints and handles mouse input for a bar of categories stacked top to bottom, each
 * with a header row and, while active, a client area below it. Layout is deferred: SizeChanged
 * sets the Dirty flag, and PaintClient then runs ValidateActiveCategories and CatBarBounds, which
 * store HeaderTop and Bounds on each category. GetHit and the header painting methods read those
 * stored values. Mouse events go first to mouseListener, then to a captured child, and otherwise
 * become header hover painting, a header press and release that calls SelectIndex, or forwarding
 * to the active category's handler. The painter chosen by Style draws the frame and headers,
 * adjusts rectangles and supplies the item sizes read by RecalcItemSizes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.ComponentModel;

using System.Runtime.CompilerServices;
using DravoTec.WinForms.Internal;
using DravoTec.WinForms.CategBar.Internal;

namespace DravoTec.WinForms.CategBar
{
	/// <summary>
	/// Holds the category collection, the shared layout values, the mouse state and the painter.
	/// Categories read several internal fields such as itemHeight, state and font directly, so
	/// these must stay consistent with the layout.
	/// </summary>
	public class CategoryBar : DockableBar, ICategoryBar, IPersistable, IDisposable, IDockableBarMouse
	{
		private const CategoryBarStyle defStyle = CategoryBarStyle.WinXP;
		private const StringAlignment defTextAlignment = StringAlignment.Near;
		private const int defCat = -1;
		private const string defFont = "Arial";
		private const int defDesiredSize = 8;
		private Categories cats;
		/// <summary>
		/// Height of one header row, taken from the painter in RecalcItemSizes.
		/// </summary>
		internal int itemHeight;
		/// <summary>
		/// Vertical step one header takes in layout: itemHeight plus the painter's extra space plus
		/// buttonGap.Height.
		/// </summary>
		private int viewItemGap;
		/// <summary>
		/// Used as four margins rather than a rectangle: Left, Top, Width as the right margin and
		/// Height as the bottom margin. InnerRectangle and CategoryRect read it this way.
		/// </summary>
		private Rectangle borderGaps;
		private int borderGap;
		internal System.Drawing.Size buttonGap;
		/// <summary>
		/// Index into cats of the selected category, or -1 for none.
		/// </summary>
		internal int selectedIndex;
		private ColorButton colors;
		private CategoryEdgeFlags frameEdges;
		internal CategoryEdgeFlags buttonEdges;
		internal CategoryBarFlags state;
		internal int rowCount;
		internal Font font;
		internal Font titleFont;
		/// <summary>
		/// The font the constructor created, kept apart so Dispose frees only this one and not a
		/// font a caller assigned through Font.
		/// </summary>
		private Font ownFont;
		private StringFormat textAlignment;
		private Image bigImage;
		private Image smallImage;
		private ICategoryBarPainter painter;
		private CategoryBarStyle style;
		private IExtensionX ownerExtension;
		internal IUIPaint uiPaintBig = null;
		internal IUIPaint uiPaintSmall = null;
		/// <summary>
		/// Header last painted as hot-tracked, so it can be repainted normal when the pointer moves
		/// elsewhere or leaves.
		/// </summary>
		private Category hotCategory;
		private Point paintOffset;
		/// <summary>
		/// Gets the first chance at every mouse event; a true result from it ends handling in this
		/// bar.
		/// </summary>
		internal IDockableBarMouse mouseListener;
		/// <summary>
		/// Cache for GetHit: the last category hit and its index are tested before scanning the
		/// whole list.
		/// </summary>
		private Category lastHit;
		private int lastHitIndex;
		private Category enteredCategory;
		/// <summary>
		/// While set, GetHit returns this category for every point, so a child that captured the
		/// mouse receives all movement.
		/// </summary>
		private Category capturedCategory;
		private CategoryEventHandler onClick = null;
		private CategoryPaintEventHandler onPaint = null;
		private CategoryEventHandler onResize = null;
		private CategoryEventHandler onScroll = null;
		private CategoryEventHandler onCalcMinSize = null;
		/// <summary>
		/// Index of the header pressed in OnMouseDown, or -1; OnMouseUp selects it only if the
		/// release lands on the same header.
		/// </summary>
		private int mouseDownCat = -1;

		[Flags]
		internal enum CategoryBarFlags
		{
			/// <summary>
			/// Enabled is set at construction. ChildCaptured follows CaptureChild, and
			/// MouseCaptured is set on a header press. OwnsBigImage and OwnsSmallImage mark images
			/// the bar loaded itself and must free. Dirty means the layout must be rebuilt before
			/// the next paint.
			/// </summary>
			Enabled = 0x000001,
			ChildCaptured = 0x000002,
			MouseCaptured = 0x000004,
			Tracking = 0x000010,
			OwnsBigImage = 0x000040,
			OwnsSmallImage = 0x000080,
			ClickPending = 0x000100,
			Dirty = 0x000200,
		};

		/// <summary>
		/// Has 16 entries, one for each value of the four bits that PaintCategoryButton masks with
		/// &amp; 15, giving the edge set a pressed header button is drawn with.
		/// </summary>
		private static CategoryEdgeFlags[] pressedEdges = new CategoryEdgeFlags[]{
			CategoryEdgeFlags.None,
			CategoryEdgeFlags.Top,
			CategoryEdgeFlags.Left,
			CategoryEdgeFlags.Top,
			CategoryEdgeFlags.Bottom,
			CategoryEdgeFlags.TopBottom,
			CategoryEdgeFlags.Left | CategoryEdgeFlags.Bottom,
			CategoryEdgeFlags.TopBottom,
			CategoryEdgeFlags.Right,
			CategoryEdgeFlags.Top | CategoryEdgeFlags.Right,
			CategoryEdgeFlags.LeftRight,
			CategoryEdgeFlags.Top | CategoryEdgeFlags.Right,
			CategoryEdgeFlags.Bottom,
			CategoryEdgeFlags.TopBottom,
			CategoryEdgeFlags.Left | CategoryEdgeFlags.Bottom,
			CategoryEdgeFlags.TopBottom,
			};

		/// <summary>
		///		Initializes a new instance of CategoryBar class.
		/// </summary>
		public CategoryBar() :
			base(ElementColor.CategoryBar)
		{
			// The collection gets the bar so categories can call back into it.
			cats				= new Categories(this);
			selectedIndex		= defCat;
			borderGap			= 0;
			rowCount			= 1;
			frameEdges		= CategoryEdgeFlags.None;
			buttonEdges		= CategoryEdgeFlags.Right;
			// One font instance serves as body font, title font and owned font until a caller
			// replaces Font or TitleFont. It is created before Style is assigned because the
			// Painter setter that Style calls may run RecalcItemSizes, which reads font.
			font				= new Font(defFont, defDesiredSize);
			titleFont			= font;
			ownFont				= font;
			colors				= new ColorButton();
			textAlignment		= new StringFormat();
			textAlignment.Alignment = defTextAlignment;
			textAlignment.LineAlignment = StringAlignment.Center;
			textAlignment.FormatFlags |= StringFormatFlags.NoWrap;
			// Dirty makes the first PaintClient run the full layout.
			state				= CategoryBarFlags.Enabled | CategoryBarFlags.Dirty;
			// Assigning through the property creates the painter; Dock, AutoSize, Border and
			// ZOrder are then set on the base bar.
			Style				= defStyle;
			Dock				= DockArea.Left;
			AutoSize			= true;
			Border				= DockBorder.None;
			ZOrder				= 8;
		}

		void IPersistable.Serialize(bool saving, IPersistBase pers)
		{
			Serialize(saving, pers);
		}

		/// <summary>
		/// Persists the base bar state, then a build number, the style and the colors, through one
		/// code path for both directions.
		/// </summary>
		protected void Serialize(bool saving, IPersistBase pers)
		{
			const int coBuild = 0;

			base.Serialize(saving, pers);

			int build = 0;
			pers.Serialize("Build", ref build, coBuild);

			// When saving, the result is not used. When loading, it is the stored style, which is
			// applied through the Style setter below so the painter is rebuilt.
			CategoryBarStyle newStyle = (CategoryBarStyle)pers.Serialize("Style", style, defStyle);
			pers.Serialize("Colors", colors, null, ObjFlags.NoDefaultConstructor);

			if (!saving)
				Style = newStyle;
		}

		/// <summary>
		/// Releases GDI objects. Images are freed only when the bar loaded them itself, and fonts
		/// only when the bar created them.
		/// </summary>
		void IDisposable.Dispose()
		{
			// Free gdi: the bar's own font, not one the caller set through Font
			ownFont.Dispose();
			// A title font is freed only when it is neither the body font nor the bar's own font,
			// so a shared instance is never disposed twice.
			if (titleFont != font && titleFont != ownFont)
				titleFont.Dispose();
			textAlignment.Dispose();
			if (bigImage != null)
			{
				if ((state & CategoryBarFlags.OwnsBigImage) != 0)
					bigImage.Dispose();
				bigImage = null;
			}
			if (smallImage != null)
			{
				if ((state & CategoryBarFlags.OwnsSmallImage) != 0)
					smallImage.Dispose();
				smallImage = null;
			}
			// The painter is released last, after the resources it may still draw with.
			painter.Dispose();
		}

		/// <summary>
		/// Runs when the bar is placed in a container: sizes are measured, colors are pushed to the
		/// painter and active clients, and active categories are reactivated without animation.
		/// </summary>
		private void UpdateForContainer()
		{
			RecalcItemSizes();

			UpdateCategories();
			ActivateNoAnimation();
		}

		internal void RepaintBar()
		{
			base.Repaint();
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Categories Categories
		{
			get {return cats;}
		}
		/// <summary>
		/// ColorButton containing colors used by category-bar.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ColorButton Colors
		{
			get
			{
				return colors;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public StringAlignment TextAlignment
		{
			get {return textAlignment.Alignment;}
			set {textAlignment.Alignment = value;}
		}

		/// <summary>
		///		Font used to paint.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Font Font
		{
			get
			{
				return font;
			}
			set
			{
				font = value;
				RecalcItemSizes();
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public Font TitleFont
		{
			get {return titleFont;}
			set
			{
				titleFont = value;
				RecalcItemSizes();
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public Size ButtonGap
		{
			get {return buttonGap;}
			set
			{
				buttonGap = value;
				RecalcItemSizes();
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public int BorderGap
		{
			get {return borderGaps.Left;}
			// Sets the same gap on all four sides; the getter reports only the left one.
			set {borderGaps = new Rectangle(value, value, value, value);}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		internal Rectangle BorderGaps
		{
			get {return borderGaps;}
			set {borderGaps = value;}
		}

		/// <summary>
		/// Index of category being active
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public int SelectedIndex
		{
			get {return selectedIndex;}
			set
			{
				// Goes through SelectIndex without suppressing the repaint and without raising
				// Click.
				SelectIndex(value, false, false);
			}
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Image ImageBig
		{
			get
			{
				return bigImage;
			}
			// Replacing the image with a different one frees the old image only when the bar
			// loaded it. Afterwards the bar no longer owns the new image, which stays the caller's
			// to free.
			set
			{
				// A default image the bar loaded is freed when another one replaces it.
				if ((state & CategoryBarFlags.OwnsBigImage) != 0 && value != bigImage)
					bigImage.Dispose();
				bigImage = value;
				state &= ~CategoryBarFlags.OwnsBigImage;
				// An existing icon painter is given the new image at the 32 by 32 size used for
				// big icons.
				if (uiPaintBig != null)
					uiPaintBig.SetImage(bigImage, 32, 32);
			}
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Image ImageSmall
		{
			get
			{
				return smallImage;
			}
			set
			{
				// Same ownership rule as ImageBig, with the 16 by 16 small-icon size.
				if ((state & CategoryBarFlags.OwnsSmallImage) != 0 && value != smallImage)
					smallImage.Dispose();
				smallImage = value;
				state &= ~CategoryBarFlags.OwnsSmallImage;
				if (uiPaintSmall != null)
					uiPaintSmall.SetImage(smallImage, 16, 16);
			}
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Category SelectedCategory
		{
			get
			{
				// With no selection the getter returns null instead of indexing cats with -1.
				return (selectedIndex == -1) ? null : cats[selectedIndex];
			}
			set
			{
				// Matches by reference in list order; a value that is not in the collection leaves
				// the selection unchanged.
				int index = 0;
				foreach (Category cat in cats)
				{
					if (cat == value)
					{
						this.SelectedIndex = index;
						break;
					}
					++index;
				}
			}
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CategoryBarStyle Style
		{
			get {return style;}
			set
			{
				ICategoryBarPainter newPainter;

				// The old painter first restores whatever it changed on the bar and is disposed,
				// so only one painter is ever attached.
				if (painter != null)
				{
					painter.RestoreCategoryBar();
					painter.Dispose();
					painter = null;
				}
				style = value;

				// Standard maps to DefaultCategoryBarPainter and WinXP to
				// ClassicCategoryBarPainter; every other style is given to the generic
				// CategoryBarPainter together with its value.
				switch (style)
				{
					case CategoryBarStyle.Standard:
						newPainter = new DefaultCategoryBarPainter(this);
						break;

					case CategoryBarStyle.WinXP:
						newPainter = new ClassicCategoryBarPainter(this);
						break;

					default:
						newPainter = new CategoryBarPainter(this, style);
						break;
				}

				((ICategoryBar)this).Painter = newPainter;
			}
		}

		/// <summary>
		/// Forces the bar to invalidate and immediately repaint itself and any children.
		/// </summary>
		public void Refresh()
		{
			RepaintBar();
		}
		#region From DockableBar
		protected override DockBorder DefaultDockBorder
		{
			get {return DockBorder.None;}
		}
		protected override DockArea DefaultDock
		{
			get {return DockArea.Left;}
		}
		#endregion

		/// <summary>
		/// Width is the largest of a 40-pixel floor, each title's painter width, each CalcMinSize
		/// event result and each client's minimum width, plus the left and right margins and 8. For
		/// example, a widest need of 120 with margins 2 and 4 gives 134. Height is simply the
		/// available client height.
		/// </summary>
		private System.Drawing.Size CalcBestSize(ref System.Drawing.Size clientSize)
		{
			ICategory cp;
			Size newSize = new Size(40, 40);

			IGraphicsEx gpx = GraphicsExt(null, false);

			foreach (Category cat in cats)
			{
				// Category
				int width = newSize.Width, minWidth;
				minWidth = painter.CalcMinSize(gpx, cat.Text, titleFont).Width;
				newSize.Width = System.Math.Max(width, minWidth);

				// Event
				width = newSize.Width;
				minWidth = RaiseCalcMinSize(cat, newSize).Width;
				newSize.Width = System.Math.Max(width, minWidth);

				// Child
				cp = cat.Client;
				if (cp != null)
				{
					// The client minimum is stored on the category, and CatBarBounds later uses
					// its height for active ungrouped categories.
					cat.MinSize = cp.CalcMinSize(gpx);
					newSize.Width = System.Math.Max(newSize.Width, cat.MinSize.Width);
				}
			}

			// Border Width
			gpx.Dispose();
			newSize.Width += borderGaps.Left + borderGaps.Width + 8;
			newSize.Height = clientSize.Height;
			return newSize;
		}
		public event CategoryEventHandler Click
		{
			// Synchronized accessors lock the instance while combining delegates, so concurrent
			// subscribe and unsubscribe calls do not lose handlers.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { onClick += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { onClick -= value; }
		}

		internal void RaiseClick(Category cat, ICategoryObject hit, CategoryEvent categoryEvent, int x, int y)
		{
			if (onClick != null)
				onClick(this, new CategoryEventArgs(cat, hit, categoryEvent, x, y));
		}

		public event CategoryPaintEventHandler Paint
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add	{onPaint += value;}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {onPaint -= value;}
		}
		internal void RaisePaint(IGraphicsEx gpx, ref Rectangle cliprect, ICategoryObject obj, CategoryPaint paintinfo)
		{
			if (onPaint != null)
				onPaint(this, new CategoryPaintEventArgs(gpx, ref cliprect, obj, paintinfo));
		}

		public event CategoryEventHandler Resize
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add	{onResize += value;}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {onResize -= value;}
		}
		internal void RaiseResize(Category cat)
		{
			// Event
			if (onResize != null)
				onResize(this, new CategoryEventArgs(cat, null, CategoryEvent.CategoryResized, 0, 0));
		}

		public event CategoryEventHandler Scroll
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add	{onScroll += value;}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {onScroll -= value;}
		}
		internal void RaiseScroll(Category cat, int position)
		{
			// Event
			if (onScroll != null)
				onScroll(this, new CategoryEventArgs(cat, null, CategoryEvent.CategoryScrolled, position, position));
		}

		public event CategoryEventHandler CalcMinSize
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add	{onCalcMinSize += value;}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {onCalcMinSize -= value;}
		}
		/// <summary>
		/// Handlers report a size by changing X and Y on the event arguments, which carry width and
		/// height in. With no handler the input size comes back unchanged.
		/// </summary>
		internal System.Drawing.Size RaiseCalcMinSize(Category cat, System.Drawing.Size inSize)
		{
			if (onCalcMinSize != null)
			{
				CategoryEventArgs cea = new CategoryEventArgs(cat, null, CategoryEvent.CalcMinSize, inSize.Width, inSize.Height);
				onCalcMinSize(this, cea);
				return new System.Drawing.Size(cea.X, cea.Y);
			}
			else
				return inSize;
		}

		/// <summary>
		/// Shrinks by the four margins. For example, (0,0,200,400) with margins left 2, top 3,
		/// right 4 and bottom 5 becomes (2,3,194,392).
		/// </summary>
		private Rectangle InnerRectangle(Rectangle rect)
		{
			rect.X += borderGaps.Left;
			rect.Width -= borderGaps.Left;
			rect.Y += borderGaps.Top;
			rect.Height -= borderGaps.Top;
			rect.Width -= borderGaps.Width;
			rect.Height -= borderGaps.Height;
			return rect;
		}

		/// <summary>
		/// Draws the frame, then every visible header from top to bottom, and the client of each
		/// active category directly after its header. An empty collection returns true with nothing
		/// drawn.
		/// </summary>
		protected override bool PaintClient(PaintBar paint, ref PaintInfo paintInfo)
		{
			Rectangle r;		// area for the categorybar overall
			IGraphicsEx gx;		// target graphics
			Rectangle headerRect;
			int itemCount;
			Category cat;
			Size hdrSize;
			ColorButton hdrButtonColors;
			bool prevActive, isCurrent;
			int itemIndex;
			ColorButton buttonColors;
			PainterItemStates itemStates;
			Rectangle clientRect, clipRect;
			Region clipRegion, oldClip;
			Brush brush;

			if (cats.Count == 0)
				return true;			// Empty-area

			r = paintInfo.rClient;

			// Layout is rebuilt when marked dirty, and always for printing, because the print
			// rectangle can differ from the screen one.
			if ((state & CategoryBarFlags.Dirty) != 0 || (paint & PaintBar.Print) != 0)
			{
				ValidateActiveCategories();
				CatBarBounds(r);
				// A print leaves the layout to be done again for the screen
				if ((paint & PaintBar.Print) != 0)
					state |= CategoryBarFlags.Dirty;
				else
					state &= ~CategoryBarFlags.Dirty;
			}

			// Holds the client origin only while painting and is reset to (0,0) at the end.
			paintOffset = r.Location;
			r = InnerRectangle(r);
			gx = paintInfo.gx;
			// Paint external rectangle
			colors.PaintButtonFace(gx, ref r, frameEdges, CategoryPartMask.AllParts);
			hdrSize = new Size(r.Width, itemHeight);
			// The painter draws the outer decoration and returns the rectangle left for headers.
			r = painter.PaintExternal(gx, r, hdrSize, colors);
			headerRect = r;
			headerRect.Height = itemHeight;
			itemCount = cats.Count;
			// Category headers and active clients, top-down
			hdrButtonColors = colors;
			prevActive = false;
			isCurrent = false;
			for (itemIndex = 0; itemIndex < itemCount; ++itemIndex)
			{
				cat = cats[itemIndex];
				if (!cat.Visible)
					continue;

				itemStates = PainterItemStates.Normal;
				// PrevActive tells the painter that the visible category directly above is open,
				// so it can draw the joint between them.
				if (prevActive)
					itemStates |= PainterItemStates.PrevActive;
				if (itemIndex == selectedIndex)
				{
					isCurrent = true;
					itemStates |= PainterItemStates.Current;
				}
				else
					isCurrent = false;
				prevActive = cat.Active;
				if (prevActive)
					itemStates |= PainterItemStates.Active;

				// A category's own color cache wins over the bar's colors.
				if ((buttonColors = cat.ColorCache) == null)
					buttonColors = colors;

				// Header
				headerRect.Y = cat.HeaderTop;
				painter.PaintItem(gx, headerRect, cat.Bounds, cat, buttonColors, itemStates, hdrSize);
				if (isCurrent)
					hdrButtonColors = buttonColors;

				if (!cat.Active)
					continue;

				// Paint the categories client area when active...
				clientRect = cat.Bounds;
				clipRect = clientRect;
				// The clip region is one pixel larger than the client so lines drawn on the right
				// and bottom edges stay visible.
				clipRect.Width += 1;
				clipRect.Height += 1;
				clipRegion = new Region(clipRect);
				oldClip = gx.Clip;
				gx.Clip = clipRegion;
				if (!hdrButtonColors.insideColor.IsEmpty && (painter.Flags & PainterFlags.NoBackground) == 0)
				{
					brush = new SolidBrush(hdrButtonColors.insideColor);
					gx.FillRectangle(brush, clientRect);
					brush.Dispose();
				}
				if (cat.Client != null)
					cat.Client.Paint(gx, clientRect, hdrButtonColors);
				// The previous clip is restored before the next header is painted, and the
				// temporary region is then freed.
				gx.Clip = oldClip;
				clipRegion.Dispose();
			}
			paintOffset = new Point(0, 0);
			return true;
		}

		#region From DockableBar
		/// <summary>
		/// Every event returns 0. SizeChanged only marks the layout dirty, so the work happens at
		/// the next paint.
		/// </summary>
		protected override int OnBarEvent(BarEvent barEvent, object objParam)
		{
			switch (barEvent)
			{
				case BarEvent.ContainerSet:
				{
					UpdateForContainer();
					break;
				}

				case BarEvent.SizeChanged:
				{
					state |= CategoryBarFlags.Dirty;
					break;
				}

				case BarEvent.GetBestSize:
				{
					BarBestSize bbs;
					// The bar reports its best size by writing into the object it was handed.
					bbs = (BarBestSize)objParam;
					bbs.size = CalcBestSize(ref bbs.sizeAvail);
					break;
				}

				case BarEvent.ColorChanged:
				{
					UpdateCategories();
					break;
				}
			}
			return 0;
		}
		#endregion
		#region IDockableBarMouse
		/// <summary>
		/// A hit in an active client, or any move while a child holds capture, is forwarded to that
		/// category's handler with enter notifications. Other moves hot-track headers when Tracking
		/// is set. Returns true in every path, so the move counts as handled.
		/// </summary>
		bool IDockableBarMouse.OnMouseMove(MouseEventArgs e)
		{
			CategoryDragState dragState;
			Category cat;
			Cursor defCursor;
			int index;
			IGraphicsEx igpx;

			// In case a category-object captured the mouse we forward mouse-move
			if (mouseListener != null && mouseListener.OnMouseMove(e))
				return true;

			// Let us find out what category we're hovering above at the moment
			cat = GetHit(e.X, e.Y, out index, out dragState);
			defCursor = Cursors.Arrow;

			if (dragState == CategoryDragState.Dragging || (state & CategoryBarFlags.ChildCaptured) != 0)
			{
				// OnMouseEnter goes only to a category newly entered, not on every move inside it.
				if (cat != enteredCategory)
				{
					enteredCategory = cat;
					if (enteredCategory.MouseHandler != null)
						enteredCategory.MouseHandler.OnMouseEnter();
				}
				ClearHotCategory();
				if (cat.MouseHandler != null)
					cat.MouseHandler.OnMouseMove(e);
			}
			else
			{
				ClearEnteredCategory();
				if ((state & CategoryBarFlags.Tracking) != 0)
				{
					if (cat != null)
						defCursor = Cursors.Hand;
					// cat is the one that's currently hovered, hotCategory is the one that was hovered during the last update
					if (cat != hotCategory)
					{
						igpx = GraphicsExt(cat, false);
						PaintCategory(igpx, hotCategory, PainterItemStates.Normal);
						PaintCategory(igpx, cat, PainterItemStates.HotTrack);
						igpx.Dispose();
						hotCategory = cat;
					}
				}
			}
			if (defCursor != null)
				Control.Cursor = defCursor;
			return true;
		}

		/// <summary>
		/// A press on a header is recorded and captures the mouse so the release is seen even
		/// outside the bar. The press is then also forwarded to the hit category's handler, but
		/// only while that category is active.
		/// </summary>
		bool IDockableBarMouse.OnMouseDown(MouseEventArgs e)
		{
			int index;
			CategoryDragState dragState;
			Category cat;

			if (mouseListener != null && mouseListener.OnMouseDown(e))
				return true;

			cat = GetHit(e.X, e.Y, out index, out dragState);
			// A client-area hit reports Dragging, and a captured child reports index -1, so only
			// header presses are recorded here.
			if (dragState != CategoryDragState.Dragging && index != -1)
			{
				mouseDownCat = index;
				base.Capture = true;
				state |= CategoryBarFlags.MouseCaptured;
				if ((state & CategoryBarFlags.ClickPending) != 0)
					PaintCategoryButton(mouseDownCat, true);
			}

			if (cat == null)
				return false;
			if (cat.MouseHandler == null)
				return false;
			if (!cat.Active)
				return false;
			return cat.MouseHandler.OnMouseDown(e);
		}

		bool IDockableBarMouse.OnMouseUp(MouseEventArgs e)
		{
			int index;
			CategoryDragState dragState;
			Category cat;

			if (mouseListener != null && mouseListener.OnMouseUp(e))
				return true;

			cat = GetHit(e.X, e.Y, out index, out dragState);
			// Header selection is skipped while a child holds capture, because then the release
			// belongs to that child.
			if (mouseDownCat != -1 && (state & CategoryBarFlags.ChildCaptured) == 0)
			{
				Capture = false;

				// Only if the mouse hasn't slipped off of the pressed category
				if (index == mouseDownCat)
					SelectIndex(mouseDownCat, false, true);
				else if ((state & CategoryBarFlags.ClickPending) != 0)
					PaintCategoryButton(mouseDownCat, false);

				// Reset so a later release without a header press selects nothing.
				mouseDownCat = -1;
			}

			if (cat != null && cat.MouseHandler != null)
				return cat.MouseHandler.OnMouseUp(e);
			return false;
		}

		void IDockableBarMouse.OnMouseEnter()
		{
			if (mouseListener != null)
				mouseListener.OnMouseEnter();
		}

		void IDockableBarMouse.OnMouseLeave()
		{
			if (mouseListener != null)
				mouseListener.OnMouseLeave();

			// Leaving the bar ends both the entered state of a client and the hot state of a
			// header.
			ClearEnteredCategory();
			ClearHotCategory();
		}

		void IDockableBarMouse.OnCancel()
		{
			if (mouseListener != null)
				mouseListener.OnCancel();
			// A captured child is told about the cancel as well, through its own mouse handler.
			if (capturedCategory != null)
				capturedCategory.MouseHandler.OnCancel();
			ClearHotCategory();
		}

		void IDockableBarMouse.OnMouseHover()
		{
			if (mouseListener != null)
				mouseListener.OnMouseHover();
		}
		#endregion

		#region Categories Notification
		void ICategoryBar.SendClick(Category cat, ICategoryObject hit, CategoryEvent categoryEvent, int x, int y)
		{
			RaiseClick(cat, hit, categoryEvent, x, y);
		}
		void ICategoryBar.SendPaint(IGraphicsEx gpx, Rectangle cliprect, ICategoryObject obj, CategoryPaint paintinfo)
		{
			RaisePaint(gpx, ref cliprect, obj, paintinfo);
		}
		object						ICategoryBar.Control
		{
			get {return Control;}
		}
		Color						ICategoryBar.InsideColor
		{
			// An empty inside color falls back to the bar's back color.
			get {return colors.insideColor.IsEmpty ? BackColor : colors.insideColor;}
		}
		// CatBar
		object						ICategoryBar.Cursor
		{
			set {Control.Cursor = (Cursor)value;}
			get {return Control.Cursor;}
		}
		// CatBar
		void ICategoryBar.InvalidateRect(Rectangle invrect)
		{
			Control.Invalidate(invrect);
		}
		private void ControlUpdate()
		{
			Control.Update();
		}
		/// <summary>
		/// While captured, GetHit routes every point to cat, and OnMouseUp does no header
		/// selection.
		/// </summary>
		void ICategoryBar.CaptureChild(bool capture, Category cat)
		{
			if (capture)
			{
				state |= CategoryBarFlags.ChildCaptured;
				capturedCategory = cat;
			}
			else
			{
				state &= ~CategoryBarFlags.ChildCaptured;
				capturedCategory = null;
			}
			Capture = capture;
		}
		IUIPaint					ICategoryBar.UIPaintSmall
		{
			get {
				// Created on first use. If no small image was set, one is loaded from a bitmap
				// resource stored next to this type, its top-left pixel color is made transparent,
				// and the bar marks it as owned so it is freed later.
				if (uiPaintSmall == null)
				{
					if (smallImage == null)
					{
						Bitmap bmp;
						bmp = new Bitmap(GetType(), "Icons.Small.bmp");
						bmp.MakeTransparent(bmp.GetPixel(0, 0));
						this.smallImage = bmp;
						state |= CategoryBarFlags.OwnsSmallImage;
					}
					uiPaintSmall = new PaintXP();
					uiPaintSmall.SetImage(smallImage, 16, 16);
				}
				return uiPaintSmall;
			}
		}
		IUIPaint ICategoryBar.UIPaintBig
		{
			get {
				// Same lazy creation as UIPaintSmall, at 32 by 32 with its own resource.
				if (uiPaintBig == null)
				{
					if (bigImage == null)
					{
						Bitmap bmp;
						bmp = new Bitmap(GetType(), "Icons.Big.bmp");
						bmp.MakeTransparent(bmp.GetPixel(0, 0));
						this.bigImage = bmp;
						state |= CategoryBarFlags.OwnsBigImage;
					}
					uiPaintBig = new PaintXP();
					uiPaintBig.SetImage(bigImage, 32, 32);
				}
				return uiPaintBig;
			}
		}

		IGraphicsEx ICategoryBar.CreateGraphicsExt(Category cat)
		{
			// Clients always get graphics clipped to their own bounds.
			return GraphicsExt(cat, true);
		}

		void ICategoryBar.Update()
		{
			ControlUpdate();
		}

		IDockableBarMouse			ICategoryBar.MouseListener
		{
			get {return mouseListener;}
			set {mouseListener = value;}
		}

		void ICategoryBar.UpdateScroll(bool repaint)
		{
			if (repaint)
				this.RepaintBar();
		}

		ILinkHost ICategoryBar.LinkHost
		{
			get {return Ambient as ILinkHost;}
		}
		IExtensionX ICategoryBar.OwnerExtension
		{
			get {return ownerExtension;}
			set {ownerExtension = value;}
		}

		/// <summary>
		/// Asks the ambient object to rescale; a bar whose Ambient is not an IAmbient throws at the
		/// cast.
		/// </summary>
		void ICategoryBar.UpdateSize()
		{
			((IAmbient)Ambient).UpdateScaleInfo(null, false, Rectangle.Empty);
		}

		Color ICategoryBar.BackColor
		{
			get {return base.BackColor;}
		}
		#endregion

		/// <summary>
		/// Redraws one header outside a full paint, using the header band from CategoryRect. The
		/// selected category and hidden ones are skipped, so hot tracking never repaints them.
		/// </summary>
		private void PaintCategory(IGraphicsEx gx, Category cat, PainterItemStates state)
		{
			ColorButton buttonColors;

			if (cat == null)
				return;
			if (cat == cats[selectedIndex])
				return;
			if (!cat.Visible)
				return;

			if ((buttonColors = cat.ColorCache) == null)
				buttonColors = colors;

			Rectangle rect = CategoryRect(cat);

			painter.PaintItem(gx, rect, cat.Bounds, cat, buttonColors, state, new Size(rect.Width, itemHeight));
		}

		void ClearEnteredCategory()
		{
			if (enteredCategory != null)
			{
				if (enteredCategory.MouseHandler != null)
					enteredCategory.MouseHandler.OnMouseLeave();
				enteredCategory = null;
			}
		}

		void ClearHotCategory()
		{
			if (hotCategory != null)
			{
				IGraphicsEx gpx;

				gpx = GraphicsExt(null, false);
				PaintCategory(gpx, hotCategory, PainterItemStates.Normal);
				gpx.Dispose();
				hotCategory = null;
			}
		}

		/// <summary>
		/// Graphics are clipped to the category bounds only when both a category is given and
		/// clipped is true; callers must dispose the result.
		/// </summary>
		IGraphicsEx GraphicsExt(Category cat, bool clipped)
		{
			IGraphicsEx igx;

			igx = CreateGraphics();
			if (cat != null && clipped)
				igx.Clip = new Region(cat.Bounds);
			return igx;
		}

		/// <summary>
		/// Besides storing the painter, the setter hands it to active clients only, because
		/// inactive ones get it again when ActivateCategory runs.
		/// </summary>
		ICategoryBarPainter ICategoryBar.Painter
		{
			get {return painter;}
			set
			{
				painter = value;
				for (int i = 0; i < cats.Count; ++i)
				{
					Category cat = cats[i];
					if (cat.Active && cat.Client != null)
						cat.Client.Painter = value;
				}
				UpdateCategories();
				if (Visible)
				{
					RecalcItemSizes();
					CatBarBounds(base.PaintRectangle);
					RepaintBar();
				}
			}
		}

		/// <summary>
		/// Only the painter and the clients of active categories receive the ambient colors.
		/// </summary>
		private void UpdateCategories()
		{
			IAmbientNotification inu;

			if ((inu = painter as IAmbientNotification) != null)
				inu.UpdateColors(Ambient);
			for (int i = 0; i < cats.Count; ++i)
			{
				Category cat = cats[i];
				if (cat.Active)
					if ((inu = cat.Client as IAmbientNotification) != null)
						inu.UpdateColors(Ambient);
			}
		}

		/// <summary>
		/// Activates with a color update, then redoes the whole layout, because the new client
		/// changes how the height is shared.
		/// </summary>
		internal void ActivateCategory(Category cat, CategoryStates state, bool anim)
		{
			ActivateCategory(cat, state, anim, true);
			CatBarBounds(base.PaintRectangle);
			((ICategoryBar)this).UpdateScroll(false);
		}

		/// <summary>
		/// Clears the category's Active2 option and tells its client to change state, passing no
		/// owner.
		/// </summary>
		internal void SetCategoryState(Category cat, CategoryStates state, bool anim)
		{
			cat.Options &= ~Category.CategoryOptions.Active2;
			if (cat.ClientRef != null)
			{
				cat.ClientRef.Activate(null, state, anim);
			}
		}

		/// <summary>
		/// Reactivation here skips color updates, because UpdateForContainer has already pushed
		/// colors just before.
		/// </summary>
		private void ActivateNoAnimation()
		{
			foreach (Category cat in cats)
			{
				if (cat.Active)
					ActivateCategory(cat, CategoryStates.Active, false, false);
			}
		}

		// Keeps exactly one active category per group and a valid selection
		private void ValidateActiveCategories()
		{
			// A group is a run of adjacent categories with the same Group value, starting at the
			// first visible one. Hidden members inside the run are skipped but do not end it.
			int count = cats.Count;
			int i = 0, next;
			int group, active;
			Category cat, member;

			while (i < count)
			{
				cat = cats[i];
				if (!cat.Visible)
				{
					++i;
					continue;
				}

				group = cat.Group;
				if (group == -1)
				{
					// Ungrouped active categories are activated again so their clients are
					// attached to this bar before layout.
					if (cat.Active)
						ActivateCategory(cat, CategoryStates.Active, false, true);
					++i;
					continue;
				}

				active = cat.Active ? i : -1;
				// The first visible active member is kept and every later visible active one is
				// turned off. For example, in a run A, B, C where A and B are active, B is
				// deactivated and i jumps to the index after C.
				for (next = i + 1; next < count; ++next)
				{
					member = cats[next];
					if (member.Group != group)
						break;
					if (!member.Visible || !member.Active)
						continue;
					if (active == -1)
						active = next;
					else
						SetCategoryState(member, CategoryStates.None, false);
				}

				// A group with nothing open gets its first visible category activated.
				if (active == -1)
				{
					active = i;
					ActivateCategory(cat, CategoryStates.Active, false, true);
				}
				// With no selection, the open category of the first group processed becomes
				// selected.
				if (selectedIndex == -1)
					selectedIndex = active;
				i = next;
			}
		}

		/// <summary>
		/// Selects or toggles one category and updates layout, repaint and notification. noRepaint
		/// skips the repaint. notify raises Click with CategoryChanged and is also passed as the
		/// animation flag of every state change.
		/// </summary>
		internal void SelectIndex(int categoryIndex, bool noRepaint, bool notify)
		{
			Category cat, other;
			bool activate;
			int count = cats.Count;

			// An index below zero, or at or past the count, is ignored.
			if (categoryIndex < 0 || categoryIndex >= count)
				return;

			cat = cats[categoryIndex];
			activate = true;
			if (cat.GroupId == -1)
			{
				// Without a group the category toggles
				if (cat.Active)
				{
					SetCategoryState(cat, CategoryStates.None, notify);
					activate = false;
				}
			}
			else
			{
				// Clicking the open member of a group does nothing, with no repaint and no event.
				if (cat.Active)
					return;
				// Deactivate the active category of the same group
				for (int i = 0; i < count; ++i)
				{
					other = cats[i];
					if (other.Active && other.GroupId == cat.GroupId)
					{
						SetCategoryState(other, CategoryStates.None, notify);
						break;
					}
				}
			}

			if (activate)
			{
				selectedIndex = categoryIndex;
				ActivateCategory(cat, CategoryStates.Active, notify);
			}
			else
			{
				// After closing a category, the selection moves to the last active category in
				// list order. For example, closing index 2 while 0 and 4 stay open selects 4; with
				// nothing open it stays on the closed one.
				for (int i = 0; i < count; ++i)
				{
					if (cats[i].Active)
						selectedIndex = i;
				}
				CatBarBounds(base.PaintRectangle);
			}

			if (!noRepaint)
				RepaintBar();
			if (notify)
				RaiseClick(cat, null, CategoryEvent.CategoryChanged, 0, 0);
		}

		/// <summary>
		/// Sets Active2 even when there is no client. With a client, it attaches the current
		/// painter before activating so the client draws in the bar's style.
		/// </summary>
		private void ActivateCategory(Category cat, CategoryStates state, bool anim, bool updateColors)
		{
			cat.Options |= Category.CategoryOptions.Active2;
			ICategory owner = cat.ClientRef;
			if (owner == null)
				return;

			owner.Painter = this.painter;
			owner.Activate(this, state, anim);
			if (updateColors)
			{
				IAmbientNotification inu;
				if ((inu = owner as IAmbientNotification) != null)
					inu.UpdateColors(Ambient);
			}
		}

		/// <summary>
		/// Insets by borderGap on every side, lets the painter turn the rest into the child
		/// rectangle, and stores the result on both the category and its client.
		/// </summary>
		private void CalcCategoryArea(Category cat, Rectangle rect)
		{
			rect.Inflate(-borderGap, -borderGap);
			rect = painter.AdjustRect(PainterRect.Child, rect);
			cat.Bounds = rect;
			if (cat.Client != null)
				cat.Client.Bounds = rect;
		}

		/// <summary>
		/// Two passes. The first finds the height left for grouped active categories: the inner
		/// height minus each visible category's viewItemGap and each active ungrouped category's
		/// minimum height. The second stacks the headers and splits that height equally, rounding
		/// down. For example, 400 pixels with three visible categories, a 30-pixel gap and two open
		/// grouped ones gives (400 - 90) / 2 = 155 each.
		/// </summary>
		private void CatBarBounds(Rectangle rect)
		{
			int available, activeCount, cy, height;
			Category cat;

			// May be possible...
			if (rect.IsEmpty)
				return;

			rect = InnerRectangle(rect);
			rect = painter.AdjustRect(PainterRect.Bottom, rect);

			// Space left for the active categories of groups
			available = rect.Height;
			activeCount = 0;
			for (int i = 0; i < cats.Count; ++i)
			{
				cat = cats[i];
				if (!cat.Visible)
					continue;
				if (cat.Active)
				{
					if (cat.GroupId == -1)
						available -= cat.MinSize.Height;
					else
						++activeCount;
				}
				available -= viewItemGap;
				// When the space runs out, grouped clients get zero height, and activeCount is set
				// to 1 so the later division is by a nonzero value.
				if (available < 0)
				{
					available = 0;
					activeCount = 1;
					break;
				}
			}

			cy = rect.Top;
			for (int i = 0; i < cats.Count; ++i)
			{
				cat = cats[i];
				if (!cat.Visible)
					continue;
				// Header positions are stored even for inactive categories; GetHit and
				// CategoryRect read them.
				cat.HeaderTop = cy;
				if (cat.Active)
				{
					if (cat.GroupId == -1)
						height = cat.MinSize.Height;
					else
						height = available / activeCount;
					// The client area starts one header height below the header's top, which is
					// stored in cat.HeaderTop.
					CalcCategoryArea(cat, new Rectangle(rect.X, cy + itemHeight, rect.Width, height));
					// Resize is raised for every active category on each layout, even if its size
					// did not change.
					RaiseResize(cat);
					// viewItemGap already contains the header height, so the next header starts
					// below this client.
					cy += height + viewItemGap;
				}
				else
					cy += viewItemGap;
			}
		}

		/// <summary>
		/// Returns true for a point strictly below the header top. Inside the header row it needs a
		/// category that is enabled and either closed or ungrouped (result Hovering); otherwise it
		/// needs a point in an active category's client bounds (result Dragging). dragState is
		/// written only on a hit.
		/// </summary>
		private bool HitTestHeader(Category cat, int X, int Y, ref CategoryDragState dragState)
		{
			bool active = cat.Active;

			// The top line of the header belongs to nothing, so a point on it misses.
			if (Y <= cat.HeaderTop)
				return false;
			// Header of a category that can still be opened
			if (Y < cat.HeaderTop + itemHeight && cat.Enabled && (!active || cat.GroupId == -1))
			{
				dragState = CategoryDragState.Hovering;
				return true;
			}
			// Client area of an active category
			if (active && cat.Bounds.Contains(X, Y))
			{
				dragState = CategoryDragState.Dragging;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Resolves a point to a category, its index and whether it lies on a header (Hovering) or
		/// in a client (Dragging). Misses return null with index -1 and Idle.
		/// </summary>
		private Category GetHit(int X, int Y, out int hitIndex, out CategoryDragState dragState)
		{
			int index;
			Rectangle inner;

			dragState = CategoryDragState.Idle;
			hitIndex = -1;

			// A child that captured the mouse gets all of it
			if (capturedCategory != null)
			{
				// The index stays -1 for a captured child, so its presses are never taken as
				// header presses.
				dragState = CategoryDragState.Dragging;
				return capturedCategory;
			}

			if (cats.Count == 0)
				return null;
			// Points in the margins around the categories never hit.
			inner = InnerRectangle(base.PaintRectangle);
			if (!inner.Contains(X, Y))
				return null;

			// Last hit first
			if (lastHit != null && lastHit.Visible && HitTestHeader(lastHit, X, Y, ref dragState))
			{
				hitIndex = lastHitIndex;
				return lastHit;
			}

			index = 0;
			foreach (Category cat in cats)
			{
				// This early exit assumes categories are stored top-down by header position; a hidden
				// one keeps the position of its last layout, so it is passed over.
				if (cat.Visible && Y < cat.HeaderTop)
					return null;
				if (cat.Visible && HitTestHeader(cat, X, Y, ref dragState))
				{
					lastHit = cat;
					lastHitIndex = index;
					hitIndex = index;
					return cat;
				}
				++index;
			}
			return null;
		}

		/// <summary>
		/// Header band across the inner width, measured from x = 0 rather than from the paint
		/// rectangle's left. With right edge 200 and margins left 2 and right 4, it spans x = 2
		/// with width 194.
		/// </summary>
		private Rectangle CategoryRect(Category cat)
		{
			Rectangle cr;
			Rectangle paintRect = this.PaintRectangle;
			int innerRight = paintRect.Right - borderGaps.Width;

			cr = new Rectangle(0, cat.HeaderTop, 0, itemHeight);
			cr.X = cr.Left + borderGaps.Left;
			cr.Width = innerRight - cr.X;
			return cr;
		}

		/// <summary>
		/// Draws one header as pressed or released outside a full paint: the band is cleared to
		/// white, the face is drawn without the frame part, and the caption is drawn on top.
		/// </summary>
		private void PaintCategoryButton(int index, bool pressed)
		{
			Rectangle rect;
			Category cat;
			IGraphicsEx gx;
			ColorButton buttonColors;
			bool current;

			rect = CategoryRect(cats[index]);
			cat = cats[index];
			gx = GraphicsExt(cat, false);
			gx.Graphics.FillRectangle(Brushes.White, rect);
			if ((buttonColors = cat.ColorCache) == null)
				buttonColors = colors;
			// A pressed button draws with the edge set from the table, indexed by the low four
			// bits of buttonEdges. The & 15 keeps the index within the 16 entries.
			buttonColors.PaintButtonFace(gx, ref rect, pressed ? pressedEdges[(int)buttonEdges & 15] : buttonEdges,
				CategoryPartMask.Icon | CategoryPartMask.Label | CategoryPartMask.Badge | CategoryPartMask.Arrow | CategoryPartMask.Padding);
			// The selected category draws its caption in the active text color.
			current = index == selectedIndex;
			DrawCategoryText(gx, rect, cat, buttonColors, pressed, current);
			gx.Dispose();
		}

		/// <summary>
		/// Uses the title font and the shared StringFormat, which by default aligns near, centers
		/// vertically and does not wrap.
		/// </summary>
		internal void DrawCategoryText(IGraphicsEx gx, Rectangle rect, Category cat, ColorButton buttonColors, bool pressed, bool current)
		{
			Brush brush;

			brush = new SolidBrush(current ? buttonColors.activeTextColor : buttonColors.textColor);
			gx.DrawString(cat.Caption, titleFont, brush, rect, textAlignment);
			brush.Dispose();
		}

		/// <summary>
		/// Measures the body font on the bar's graphics and lets the painter turn that height into
		/// item sizes. For example, an item height of 20, extra space of 4 and buttonGap.Height of
		/// 2 give a viewItemGap of 26. Without a painter, both values are left unchanged.
		/// </summary>
		internal void RecalcItemSizes()
		{
			IGraphicsEx gx;
			int fontHeight;

			gx = GraphicsExt(null, false);
			fontHeight = (int)font.GetHeight(gx.Graphics);
			gx.Dispose();
			if (painter != null)
			{
				PainterSizes sizes = default(PainterSizes);
				painter.Recalculate(fontHeight, ref sizes);
				itemHeight = sizes.ItemHeight;
				viewItemGap = itemHeight + sizes.ExtraSpace + buttonGap.Height;
			}
		}
	}
}
