/*
 * Lays out, paints, scrolls and hit-tests a vertical list of CategoryItem rows shown as one page
 * of a category bar. Layout flows through the shared CategoryPaint object: RecalculateItems sets
 * the row metrics, each item then recalculates itself, and SetupScrollBar derives the scroll range
 * from item count times row height. Painting and hit testing both start at the item whose index is
 * scrollPosition, so that field counts items, not pixels. Mouse handling is a press/release pair:
 * mouse-down records pressedIndex and captures the mouse, and mouse-up acts only when released
 * over that same item, toggling checks, selecting and sending click events through the bar.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DravoTec.WinForms.CategBar.Internal;
using DravoTec.WinForms.Internal;

namespace DravoTec.WinForms.CategBar
{
  /// <summary>
  /// The bar has to call Activate before painting or routing mouse input, because those paths read
  /// categoryBar and can throw while it is still null.
  /// </summary>
  public class CategoryList : ICategory, IAmbientNotification, IScrollBarContainer, IDockableBarMouse
  {
    /// <summary>
    /// Shared fallback font, created lazily by the Font getter only when the list has no font of
    /// its own and no bar.
    /// </summary>
    internal static Font DefaultFont;
    /// <summary>
    /// Loaded once by the static constructor from an embedded resource, with white pixels made
    /// transparent.
    /// </summary>
    internal static Bitmap CheckBitmap;

    private Image imageBig;
    private Image imageSmall;

    private CategoryItems items;
    internal ICategoryBar categoryBar;
    private Font font;
    internal CategoryPaint paint;
    private IUIPaint paintSmall;
    private IUIPaint paintBig;
    /// <summary>
    /// -1 means no selection; SelectItem keeps this in step with the items' Selected flags.
    /// </summary>
    internal int selectedIndex;
    private Category ownerCategory;
    private Category category;
    private EmbeddedScrollBar scrollBar;
    /// <summary>
    /// Index of the first painted item, clamped to scrollMax by SetupScrollBar.
    /// </summary>
    private int scrollPosition;
    /// <summary>
    /// Number of rows that can be scrolled past; 0 when every item fits, and PaintScrollBar then
    /// draws nothing.
    /// </summary>
    private int scrollMax;
    /// <summary>
    /// Visible height divided by total item height, handed to the scroll bar when it is
    /// initialized.
    /// </summary>
    private double scrollRatio;
    private Color darkColor;
    private Color insideColor;
    /// <summary>
    /// Copy of paint.itemHeight, refreshed each time RecalculateItems runs.
    /// </summary>
    internal int ItemHeight;
    /// <summary>
    /// Item under the last left or right mouse-down, or -1; mouse-up compares against it so a drag
    /// off the item cancels the click.
    /// </summary>
    private int pressedIndex = -1;
    /// <summary>
    /// Highlighted item and its top pixel, remembered so SetHotItem can repaint it unhighlighted at
    /// the same place later.
    /// </summary>
    private int hotIndex = -1;
    private int hotTop;
    /// <summary>
    /// Set on left mouse-down when the matching release should toggle the item's check state
    /// instead of only selecting it.
    /// </summary>
    private bool checkClicked;
    /// <summary>
    /// Colours from the last Paint call, used by PaintItems to draw each item.
    /// </summary>
    private ColorButton colors;

    /// <summary>
    /// Chains to the parameterless constructor first, so the items, painter and scroll bar exist
    /// before the category is stored.
    /// </summary>
    public CategoryList(Category category)
      : this()
    {
      this.category = category;
    }

    static CategoryList()
    {
      CategoryList.CheckBitmap = new Bitmap(typeof (CategoryList), "Check.bmp");
      CategoryList.CheckBitmap.MakeTransparent(Color.White);
    }

    /// <summary>
    /// Starts in icon view with no selection and blue link text.
    /// </summary>
    public CategoryList()
    {
      this.items = new CategoryItems(this);
      this.paint = new CategoryPaint(this, CategoryListMode.IconView);
      this.paint.linkColor = Color.Blue;
      this.selectedIndex = -1;
      this.scrollBar = new EmbeddedScrollBar(this);
    }

    public Image ImageBig
    {
      get
      {
        return this.imageBig;
      }
      set
      {
        this.imageBig = value;
        // The painter is created for the first non-null image, and every later one is passed to it.
        if (this.imageBig == null)
          return;
        if (this.paintBig == null)
          this.paintBig = new PaintXP();
        this.paintBig.SetImage(this.imageBig, 32, 32);
      }
    }

    public Image ImageSmall
    {
      get
      {
        return this.imageSmall;
      }
      set
      {
        this.imageSmall = value;
        if (this.imageSmall != null)
        {
          if (this.paintSmall == null)
            this.paintSmall = new PaintXP();
          this.paintSmall.SetImage(this.imageSmall, 16, 16);
        }
        // Clearing the small image also clears ImgSmall, so RecalculateItems asks GetPaint for the
        // big painter. Assigning an image does not set the flag.
        if (this.imageSmall == null)
          this.paint.stateFlags &= ~CategoryPaint.Flags.ImgSmall;
      }
    }

    /// <summary>
    /// Resolution order: the list's own font, then the bar's font, then the shared Arial 8 font.
    /// Setting a font does not recalculate the layout.
    /// </summary>
    public Font Font
    {
      get
      {
        if (this.font != null)
          return this.font;
        if (this.categoryBar != null)
          return this.categoryBar.Font;
        if (CategoryList.DefaultFont == null)
          CategoryList.DefaultFont = new Font("Arial", 8f);
        return CategoryList.DefaultFont;
      }
      set
      {
        this.font = value;
      }
    }

    public CategoryItems Items
    {
      get
      {
        return this.items;
      }
    }

    public CategoryListMode Mode
    {
      get
      {
        return this.paint.mode;
      }
      set
      {
        this.paint.Mode = value;
      }
    }

    /// <summary>
    /// The gap is added above the first row in both PaintItems and DetectItemAt, so changing it
    /// forces a full relayout and repaint to keep the two in step.
    /// </summary>
    public int InterIconGap
    {
      get
      {
        return this.paint.interGap;
      }
      set
      {
        this.paint.interGap = value;
        this.RefreshLayout(true, true, true);
      }
    }

    /// <summary>
    /// An empty colour means the bar's InsideColor is used, and reading it then needs categoryBar
    /// to be set.
    /// </summary>
    public Color BackColor
    {
      get
      {
        if (this.paint.backColor.IsEmpty)
          return this.categoryBar.InsideColor;
        return this.paint.backColor;
      }
      set
      {
        this.paint.backColor = value;
      }
    }

    /// <summary>
    /// When on, a left click selects the item on release. When off, clicking the text of a checkbox
    /// item toggles its check instead.
    /// </summary>
    public bool ShowSelected
    {
      get
      {
        return (this.paint.stateFlags & CategoryPaint.Flags.ShowSelected) != 0;
      }
      set
      {
        if (value)
          this.paint.stateFlags |= CategoryPaint.Flags.ShowSelected;
        else
          this.paint.stateFlags &= ~CategoryPaint.Flags.ShowSelected;
      }
    }

    public bool ShowFullRow
    {
      get
      {
        return (this.paint.stateFlags & CategoryPaint.Flags.FullRow) != 0;
      }
      set
      {
        if (value)
          this.paint.stateFlags |= CategoryPaint.Flags.FullRow;
        else
          this.paint.stateFlags &= ~CategoryPaint.Flags.FullRow;
      }
    }

    public bool ShowTextLink
    {
      get
      {
        return (this.paint.stateFlags & CategoryPaint.Flags.LinkText) != 0;
      }
      set
      {
        if (value)
          this.paint.stateFlags |= CategoryPaint.Flags.LinkText;
        else
          this.paint.stateFlags &= ~CategoryPaint.Flags.LinkText;
      }
    }

    /// <summary>
    /// Values at or beyond Count are ignored. -1 clears the selection, and SelectItem can still
    /// refuse an item that is not selectable.
    /// </summary>
    public int SelectedIndex
    {
      get
      {
        return this.selectedIndex;
      }
      set
      {
        if (value >= this.items.Count)
          return;
        this.SelectItem(value);
      }
    }

    [Browsable(false)]
    public ICategoryBar CategoryBar
    {
      get
      {
        return this.categoryBar;
      }
    }

    public Category Category
    {
      get
      {
        return this.category;
      }
    }

    /// <summary>
    /// Stored as given and pushed to the embedded scroll bar; SetupScrollBar clamps it to scrollMax
    /// on the next layout.
    /// </summary>
    public int ScrollPosition
    {
      get
      {
        return this.scrollPosition;
      }
      set
      {
        this.scrollPosition = value;
        this.scrollBar.Position = this.scrollPosition;
      }
    }

    /// <summary>
    /// The bar reference is stored on every activation, but the painter is marked Dirty only when
    /// the Added state is present, which forces the next layout pass to recompute.
    /// </summary>
    void ICategory.Activate(ICategoryBar bar, CategoryStates states, bool user)
    {
      this.categoryBar = bar;
      if ((states & CategoryStates.Added) == 0)
        return;
      this.paint.stateFlags |= CategoryPaint.Flags.Dirty;
    }

    /// <summary>
    /// Each item's Paint returns its height, which moves the pen down. With gap 2, rows 20 high and
    /// bounds from 0 to 50, items are drawn at 2, 22 and 42, then Y reaches 62 and the loop stops,
    /// leaving the last row clipped.
    /// </summary>
    private void PaintItems(IGraphicsEx graphics, Rectangle bounds)
    {
      Point point = new Point(bounds.Left, bounds.Top + this.paint.interGap);
      int count = this.items.Count;
      this.paint.BeginPaint(graphics, this, this.ClipBounds);
      for (int index = this.scrollPosition; index < count; ++index)
      {
        point.Y += this.items[index].Paint(graphics, point, index, false, this.paint, this.colors, this.paint.paintFlags);
        if (point.Y > bounds.Bottom)
          break;
      }
      this.paint.EndPaint(graphics);
    }

    /// <summary>
    /// Colours have to be captured before PaintItems runs, since it reads this.colors. An empty
    /// inside colour falls back to the bar's BackColor.
    /// </summary>
    void ICategory.Paint(IGraphicsEx graphics, Rectangle bounds, ColorButton colorButton)
    {
      if (this.paint.NeedsRecalc)
        this.RefreshLayout(true, false, true);
      this.insideColor = colorButton.Inside;
      if (this.insideColor.IsEmpty)
        this.insideColor = this.categoryBar.BackColor;
      this.darkColor = colorButton.Dark;
      this.colors = colorButton;
      this.PaintScrollBar(graphics, ref bounds);
      this.PaintItems(graphics, bounds);
    }

    void ICategory.UpdateSize()
    {
      if (!this.paint.NeedsRecalc)
        return;
      this.RefreshLayout(true, false, true);
    }

    /// <summary>
    /// Centred text or images depend on the width, so a new rectangle with those flags marks the
    /// layout dirty. paintBounds is set last because ClipBounds depends on the scroll bar state
    /// that UpdateScrollBarVisibility has just set.
    /// </summary>
    Rectangle ICategory.Bounds
    {
      get
      {
        return this.paint.itemRect;
      }
      set
      {
        this.paint.itemRect = value;
        if ((this.paint.stateFlags & (CategoryPaint.Flags.TextCenterX | CategoryPaint.Flags.ImgCenterX)) != 0)
          this.paint.stateFlags |= CategoryPaint.Flags.Dirty;
        this.RecalculateItems(true);
        this.UpdateItems(true);
        this.UpdateScrollBarVisibility();
        this.paint.paintBounds = this.ClipBounds;
      }
    }

    /// <summary>
    /// Cuts the scroll bar strip off the item area. With itemRect from X 0 to Right 200 and the bar
    /// box at Left 192, the width loses 200 - 192 + 1 = 9, leaving 191.
    /// </summary>
    private Rectangle ClipBounds
    {
      get
      {
        if (!this.scrollBar.IsActive)
          return this.paint.itemRect;
        Rectangle bounds = this.paint.itemRect;
        if (this.scrollBar.Horizontal)
          bounds.Height -= bounds.Bottom - this.scrollBar.Box.Top + 1;
        else
          bounds.Width -= bounds.Right - this.scrollBar.Box.Left + 1;
        return bounds;
      }
    }

    /// <summary>
    /// The result is the widest item's minimum width; the height stays 0.
    /// </summary>
    Size ICategory.CalcMinSize(IGraphicsEx graphics)
    {
      Size minSize = new Size(0, 0);
      Font font = this.Font;
      foreach (ICategoryObject item in this.items)
      {
        Size itemSize = item.CalcMinSize(graphics, font, item.Text);
        minSize.Width = Math.Max(minSize.Width, itemSize.Width);
      }
      return minSize;
    }

    ICategoryBarPainter ICategory.Painter
    {
      get
      {
        return this.paint.painter;
      }
      set
      {
        this.paint.painter = value;
      }
    }

    /// <summary>
    /// Always reports PaintIcon.
    /// </summary>
    CategoryFlags ICategory.Flags
    {
      get
      {
        return CategoryFlags.PaintIcon;
      }
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
      return ((IEnumerable) this.items).GetEnumerator();
    }

    /// <summary>
    /// The owner category passed to CaptureChild, CreateGraphicsExt and RaiseScroll. It is separate
    /// from the category given to the constructor.
    /// </summary>
    Category ICategory.Category
    {
      get
      {
        return this.ownerCategory;
      }
      set
      {
        this.ownerCategory = value;
      }
    }

    /// <summary>
    /// Only the check colour follows the ambient display; a null display leaves it unchanged.
    /// </summary>
    void IAmbientNotification.UpdateColors(IAmbientDisplay display)
    {
      if (display == null)
        return;
      this.paint.ColorCheck = display.GetElementColor(ElementColor.Shade);
    }

    /// <summary>
    /// The scroll bar gets the event first. Only text, icon and check hits count as hot. With
    /// MouseCursor set, a held press shows Hand over the pressed item and No elsewhere, and
    /// otherwise any hot item shows Hand.
    /// </summary>
    bool IDockableBarMouse.OnMouseMove(MouseEventArgs e)
    {
      if (this.scrollBar.OnMouseMove(e.X, e.Y))
        return true;
      int itemTop;
      CategoryItem.Click click;
      int index = this.DetectItemAt(e.X, e.Y, this.items, this.scrollPosition, this.paint, out itemTop, out click);
      if (click != CategoryItem.Click.Text && click != CategoryItem.Click.Icon && click != CategoryItem.Click.Check)
        index = -1;
      if ((this.paint.stateFlags & CategoryPaint.Flags.MouseCursor) != 0)
      {
        if (this.pressedIndex != -1)
          this.categoryBar.Cursor = index == this.pressedIndex ? Cursors.Hand : Cursors.No;
        else
          this.categoryBar.Cursor = index == -1 ? Cursors.Arrow : Cursors.Hand;
      }
      this.SetHotItem(index, itemTop);
      return false;
    }

    /// <summary>
    /// A press on the scroll bar captures the mouse. Plus and children hits are handled at once,
    /// with no capture and no pressedIndex. Left presses decide checkClicked before recording the
    /// press, right presses are only recorded, and other buttons are ignored.
    /// </summary>
    bool IDockableBarMouse.OnMouseDown(MouseEventArgs e)
    {
      if (this.scrollBar.OnMouseDown(e.X, e.Y))
      {
        this.categoryBar.CaptureChild(true, this.ownerCategory);
        return true;
      }
      int itemTop;
      CategoryItem.Click click;
      int index = this.DetectItemAt(e.X, e.Y, this.items, this.scrollPosition, this.paint, out itemTop, out click);
      if (index == -1)
        return false;
      if (e.Button == MouseButtons.Left)
      {
        CategoryItem categoryItem = this.items[index];
        this.checkClicked = false;
        switch (click)
        {
          case CategoryItem.Click.Plus:
          case CategoryItem.Click.Children:
            categoryItem.HandleClick(new Point(e.X, e.Y), itemTop, click, this.paint);
            return false;
          case CategoryItem.Click.Check:
            this.checkClicked = true;
            break;
          case CategoryItem.Click.Text:
            if ((this.paint.stateFlags & CategoryPaint.Flags.ShowSelected) == 0 && (categoryItem.StateBits & CategoryItem.Flags.CheckBox) != 0)
              this.checkClicked = true;
            break;
          case CategoryItem.Click.Icon:
            if ((categoryItem.StateBits & CategoryItem.Flags.CheckBox) != 0)
              this.checkClicked = true;
            break;
        }
        this.pressedIndex = index;
        this.categoryBar.CaptureChild(true, this.ownerCategory);
        return false;
      }
      if (e.Button != MouseButtons.Right)
        return false;
      this.pressedIndex = index;
      this.categoryBar.CaptureChild(true, this.ownerCategory);
      return false;
    }

    /// <summary>
    /// HitTest only checks that some part of a row was hit, unlike the stricter hot test. A check
    /// toggle sends Check in place of SelectionChanged. A left release sends SelectionChanged even
    /// when ShowSelected is off, and a right release sends ContextMenu without repainting. Pressed
    /// and hot state are cleared in every case.
    /// </summary>
    bool IDockableBarMouse.OnMouseUp(MouseEventArgs e)
    {
      if (this.scrollBar.OnMouseUp())
      {
        this.categoryBar.CaptureChild(false, this.ownerCategory);
        this.categoryBar.InvalidateRect(this.paint.itemRect);
        return false;
      }
      if (this.pressedIndex != -1)
        this.categoryBar.CaptureChild(false, this.ownerCategory);
      int index = this.HitTest(e.X, e.Y);
      if (index != -1 && index == this.pressedIndex)
      {
        CategoryItem item = this.items[index];
        bool sendEvent = true;
        bool invalidate;
        CategoryEvent categoryEvent;
        if (e.Button == MouseButtons.Left)
        {
          if (this.checkClicked)
          {
            item.Checked = !item.Checked;
            this.categoryBar.SendClick(this.categoryBar.SelectedCategory, item, CategoryEvent.Check, e.X, e.Y);
            sendEvent = false;
          }
          categoryEvent = CategoryEvent.SelectionChanged;
          if ((this.paint.stateFlags & CategoryPaint.Flags.ShowSelected) != 0)
            this.SelectItem(index);
          invalidate = true;
        }
        else
        {
          categoryEvent = CategoryEvent.ContextMenu;
          invalidate = false;
        }
        if (sendEvent)
          this.categoryBar.SendClick(this.categoryBar.SelectedCategory, item, categoryEvent, e.X, e.Y);
        if (invalidate)
          this.InvalidateItem(item, false, true, index);
      }
      this.pressedIndex = -1;
      this.SetHotItem(-1, -1);
      return false;
    }

    void IDockableBarMouse.OnMouseEnter()
    {
    }

    void IDockableBarMouse.OnMouseLeave()
    {
      this.SetHotItem(-1, -1);
    }

    /// <summary>
    /// Releases capture and repaints only when the scroll bar was tracking and the cancel took
    /// effect.
    /// </summary>
    void IDockableBarMouse.OnCancel()
    {
      if (!this.scrollBar.IsTracking() || !this.scrollBar.CancelTrack())
        return;
      this.categoryBar.CaptureChild(false, this.ownerCategory);
      this.categoryBar.InvalidateRect(this.paint.itemRect);
    }

    void IDockableBarMouse.OnMouseHover()
    {
    }

    /// <summary>
    /// Casts the bar to the concrete CategoryBar to raise its Scroll event, so any other
    /// ICategoryBar implementation throws InvalidCastException here.
    /// </summary>
    void IScrollBarContainer.UpdateScrollPosition(EmbeddedScrollBar scrollBar)
    {
      this.scrollPosition = scrollBar.Position;
      ((DravoTec.WinForms.CategBar.CategoryBar) this.categoryBar).RaiseScroll(this.ownerCategory, this.scrollPosition);
      this.categoryBar.InvalidateRect(this.paint.itemRect);
    }

    /// <summary>
    /// A null item invalidates the whole item rectangle. With toEnd, the area runs from the item's
    /// top to the list bottom: for a rect at top 10, height 200 and an item at 60, the height
    /// becomes 150. Otherwise only the item's height plus 1 is used. Update forces an immediate
    /// repaint.
    /// </summary>
    private void InvalidateItem(CategoryItem item, bool toEnd, bool update, int index)
    {
      Rectangle bounds = this.paint.itemRect;
      if (item != null)
      {
        bounds.Y = item.VerticalPosition;
        if (toEnd)
          bounds.Height -= bounds.Y - this.paint.itemRect.Top;
        else
          bounds.Height = item.GetHeight(this.paint, index, true) + 1;
      }
      this.categoryBar.InvalidateRect(bounds);
      if (!update)
        return;
      this.categoryBar.Update();
    }

    /// <summary>
    /// Returns false and leaves the old selection as it was when the new item lacks Selectable. The
    /// new flag is set before the old one is cleared. Only the old item is invalidated here, so the
    /// caller has to repaint the new one.
    /// </summary>
    private bool SelectItem(int index)
    {
      if (this.selectedIndex == index)
        return true;
      if (index != -1)
      {
        CategoryItem newItem = this.items[index];
        if ((newItem.StateBits & CategoryItem.Flags.Selectable) == 0)
          return false;
        newItem.StateBits |= CategoryItem.Flags.Selected;
      }
      if (this.selectedIndex != -1)
      {
        CategoryItem oldItem = this.items[this.selectedIndex];
        oldItem.StateBits &= ~CategoryItem.Flags.Selected;
        if (this.categoryBar != null)
          this.InvalidateItem(oldItem, false, true, this.selectedIndex);
      }
      this.selectedIndex = index;
      return true;
    }

    /// <summary>
    /// Repaints just the old and new hot items straight to a graphics object instead of
    /// invalidating them. Dirty and HasMultiHeight are masked off for this partial paint. The old
    /// item is drawn with HiliteOff at its remembered top, then the new one with HiliteOn.
    /// </summary>
    private void SetHotItem(int index, int top)
    {
      if (index == this.hotIndex)
        return;
      IGraphicsEx graphicsEx = this.categoryBar.CreateGraphicsExt(this.ownerCategory);
      CategoryPaint.PaintFlags paintFlags = this.paint.paintFlags & ~(CategoryPaint.PaintFlags.Dirty | CategoryPaint.PaintFlags.HasMultiHeight);
      if ((this.paint.stateFlags & CategoryPaint.Flags.MouseText) != 0)
        paintFlags |= CategoryPaint.PaintFlags.Text | CategoryPaint.PaintFlags.EraseText;
      this.paint.BeginPaint(graphicsEx, this, this.ClipBounds);
      if (this.hotIndex != -1)
      {
        paintFlags |= CategoryPaint.PaintFlags.HiliteOff;
        this.PaintItem(graphicsEx, this.hotIndex, this.hotTop, false, paintFlags);
        paintFlags &= ~CategoryPaint.PaintFlags.HiliteOff;
      }
      if (index != -1)
      {
        paintFlags |= CategoryPaint.PaintFlags.HiliteOn;
        this.PaintItem(graphicsEx, index, top, true, paintFlags);
      }
      this.paint.EndPaint(graphicsEx);
      graphicsEx.Dispose();
      this.hotIndex = index;
      this.hotTop = top;
    }

    private int HitTest(int x, int y)
    {
      int itemTop;
      CategoryItem.Click click;
      return this.DetectItemAt(x, y, this.items, this.scrollPosition, this.paint, out itemTop, out click);
    }

    /// <summary>
    /// With mixed row heights, the rows are walked from firstIndex adding up heights, and because
    /// the comparisons are strict, a y exactly on a row boundary hits nothing. With uniform rows
    /// the index is divided out: top 12, row height 20, y 55 and firstIndex 3 give row 2, index 5
    /// and itemTop 52. A row hit whose click is None returns -1.
    /// </summary>
    internal int DetectItemAt(int x, int y, CategoryItems items, int firstIndex, CategoryPaint paint, out int itemTop, out CategoryItem.Click click)
    {
      int count = items.Count;
      itemTop = -1;
      click = CategoryItem.Click.None;
      if (count == 0)
        return -1;
      if (paint.itemHeight == 0)
        return -1;
      Rectangle bounds = paint.itemRect;
      int top = bounds.Top + paint.interGap;
      int left = bounds.Left;
      Point point = new Point(x, y);
      if ((paint.stateFlags & CategoryPaint.Flags.MultiHeight) != 0)
      {
        int itemBottom = top;
        int currentTop = top;
        for (int index = firstIndex; index < count; ++index)
        {
          CategoryItem categoryItem = items[index];
          itemBottom = currentTop + categoryItem.GetHeight(paint, index, false);
          if (y > currentTop && y < itemBottom)
          {
            itemTop = currentTop;
            click = categoryItem.DetectMouse(point, new Point(left, currentTop), paint);
            if (click == CategoryItem.Click.None)
              return -1;
            return index;
          }
          currentTop = itemBottom;
        }
        return -1;
      }
      itemTop = (y - top) / paint.itemHeight;
      int itemIndex = firstIndex + itemTop;
      if (itemIndex >= count || itemIndex < 0)
        return -1;
      itemTop = top + (itemIndex - firstIndex) * paint.itemHeight;
      click = items[itemIndex].DetectMouse(point, new Point(left, itemTop), paint);
      if (click == CategoryItem.Click.None)
        return -1;
      return itemIndex;
    }

    /// <summary>
    /// Prefers the list's own painter and falls back to the bar's. The result can still be null.
    /// </summary>
    internal IUIPaint GetPaint(bool small)
    {
      IUIPaint uiPaint = small ? this.paintSmall : this.paintBig;
      if (uiPaint == null && this.categoryBar != null)
        uiPaint = small ? this.categoryBar.UIPaintSmall : this.categoryBar.UIPaintBig;
      return uiPaint;
    }

    /// <summary>
    /// Mixed row heights hide the scroll bar, since SetupScrollBar assumes count times row height.
    /// Otherwise the bar is made visible, the painter may shrink its rectangle, and it draws
    /// nothing while scrollMax stays 0.
    /// </summary>
    internal void UpdateScrollBarVisibility()
    {
      if ((this.paint.stateFlags & CategoryPaint.Flags.MultiHeight) != 0)
      {
        this.scrollBar.Visible = false;
        return;
      }
      this.scrollBar.Visible = true;
      Rectangle bounds = this.paint.itemRect;
      if (this.paint.painter != null)
        bounds = this.paint.painter.AdjustRect(PainterRect.Scroll, bounds);
      this.SetupScrollBar(ref bounds);
    }

    /// <summary>
    /// Order matters: row metrics first, then the items, then the multi-height state, then the
    /// scroll bar, and last an invalidation from the top of the list.
    /// </summary>
    internal void RefreshLayout(bool recalculate, bool invalidate, bool force)
    {
      if (recalculate)
      {
        this.RecalculateItems(force);
        this.UpdateItems(force);
      }
      this.paint.RecalcMultiHeight(this.items);
      this.UpdateScrollBarVisibility();
      // A list that is not open in a bar has nothing on screen to invalidate.
      if (!invalidate || this.categoryBar == null)
        return;
      this.InvalidateItem(null, true, true, 0);
    }

    /// <summary>
    /// ImgSmall chooses between the small and big painters for the row metrics.
    /// </summary>
    internal void RecalculateItems(bool force)
    {
      IUIPaint uiPaint = this.GetPaint((this.paint.stateFlags & CategoryPaint.Flags.ImgSmall) != 0);
      this.paint.Recalculate(uiPaint, this.Font, force);
      this.ItemHeight = this.paint.itemHeight;
    }

    private void UpdateItems(bool force)
    {
      foreach (CategoryItem categoryItem in this.items)
        categoryItem.Recalculate(this.paint, force);
    }

    private void PaintItem(IGraphicsEx graphics, int index, int top, bool hot, CategoryPaint.PaintFlags paintFlags)
    {
      ColorButton colorButton = this.categoryBar.Colors;
      this.items[index].Paint(graphics, new Point(this.paint.itemRect.Left, top), index, hot, this.paint, colorButton, paintFlags);
    }

    /// <summary>
    /// With 25 rows of 20 pixels, the total is 500 against a height of 180, so scrollMax = ceil(320
    /// / 20) = 16 and the ratio is 0.36. When everything fits, the scroll position resets to 0. The
    /// result is the 8-pixel bar width, or 0.
    /// </summary>
    private int SetupScrollBar(ref Rectangle bounds)
    {
      int totalHeight = this.items.Count * this.paint.itemHeight;
      if (totalHeight > bounds.Height)
      {
        this.scrollMax = (int) Math.Ceiling((double) (totalHeight - bounds.Height) / this.paint.itemHeight);
        this.scrollPosition = Math.Min(this.scrollPosition, this.scrollMax);
        this.scrollRatio = (double) bounds.Height / totalHeight;
        this.scrollBar.Initialize(bounds.Height, this.scrollRatio, this.scrollMax, EmbeddedScrollBar.Flags.TabBottom | EmbeddedScrollBar.Flags.Left);
        return 8;
      }
      this.scrollPosition = 0;
      this.scrollMax = 0;
      return 0;
    }

    /// <summary>
    /// The bar is an 8-pixel strip on the right edge, drawn only when there is something to scroll.
    /// </summary>
    private void PaintScrollBar(IGraphicsEx graphics, ref Rectangle bounds)
    {
      Rectangle rectangle = new Rectangle(bounds.Right - 8 + 1, bounds.Top, 8, bounds.Height + 1);
      if (this.scrollMax <= 0)
        return;
      this.scrollBar.Paint(graphics, this.insideColor, this.darkColor, ref rectangle);
    }
  }
}
