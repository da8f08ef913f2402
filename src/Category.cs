using System;
using System.Drawing;
using System.Windows.Forms;

using DravoTec.WinForms;
using DravoTec.WinForms.Internal;
using DravoTec.WinForms.CategBar.Internal;

namespace DravoTec.WinForms.CategBar
{
	// Summary:
	//     The collection of categories in the category bar.
	//
	public sealed class Categories : System.Collections.IEnumerable
	{
		internal Category[] Items;
		private CategoryBar bar;

		internal Categories(CategoryBar bar)
		{
			Items = new Category[0];
			this.bar = bar;
		}

		// Summary:
		//     Returns the category at the specified index.
		// Returns:
		//     The category object at index specified, or null if the index lies
		//     out of range.
		public Category this[int n]
		{
			get
			{
				// Out-of-range indexes, including -1 from IndexOf, give null instead of throwing.
				if (n < 0 || n >= Items.Length) {
					return null;
				}

				return Items[n];
			}
		}

		// Summary:
		//     Returns the number of categories in the collection.
		// Returns:
		//     The number of categories in the collection.
		public int Count
		{
			get { return Items.Length; }
		}

		// Summary:
		//     Clears the categories collection.
		public void Clear()
		{
			// Clearing only drops the array; the categories removed keep their Bar reference and
			// their clients are not deactivated here.
			Items = new Category[0];
		}

		private void AddCategory(Category category)
		{
			int count = Items.Length;
			// The array grows by exactly one on each add, so adding n categories copies about
			// n*n/2 references; for 100 categories that is roughly 5,000 copies.
			Category[] c = new Category[count + 1];
			Array.Copy(Items, 0, c, 0, count);
			Items = c;
			Items[count] = category;
		}

		// Summary:
		//     Creates and returns a new category object.
		// Returns:
		//     The category added to the collection.
		public Category Add()
		{
			Category category = new Category(bar);
			AddCategory(category);
			return category;
		}

		// Summary:
		//     Returns the index of the category.
		// Returns:
		//     The category index.
		public int IndexOf(Category category)
		{
			for (int i = 0; i < Items.Length; i++) {
				// Matching uses reference equality, so only the exact instance that was added is
				// found.
				if (category == Items[i]) {
					return i;
				}
			}
			return -1;
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			// Enumeration walks the array captured at call time; an Add or Clear during the loop
			// replaces Items and is not seen by that enumerator.
			return Items.GetEnumerator();
		}
	}

	// Summary:
	//     A category in a category bar.
	//
	public sealed class Category : System.Collections.IEnumerable, IUIObject, IScrollBarContainer
	{
		internal ColorButton ColorCache;
		internal string Caption;
		internal ICategory ClientRef;
		internal object TagValue;
		internal int PictureIndex;
		internal CategoryBar Bar;
		// enabled, active, visible
		internal CategoryOptions Options;
		// additional properties
		internal int GroupId;
		internal int HeaderTop;
		internal Rectangle Bounds;
		// mouse handling
		internal IDockableBarMouse MouseHandler;
		// layout
		internal Size MinSize;

		internal Category(CategoryBar bar)
		{
			// -1 means no picture is taken from the bar's image list.
			this.PictureIndex = -1;
			this.Bar = bar;
			// A new category starts enabled and visible but not active.
			this.Options = CategoryOptions.Enabled2 | CategoryOptions.Visible2;
		}

		// Summary:
		//     Formatting options for the category button.
		// Returns:
		//     The formatting object for the category button.
		public ColorButton Colors
		{
			get
			{
				// The colour object is created on first use, so categories never styled keep no
				// ColorButton.
				if (ColorCache == null)
					ColorCache = new ColorButton();
				return ColorCache;
			}
		}

		// Summary:
		//     Gets or sets the text shown on the category button.
		// Returns:
		//     The text shown on the category button.
		public string Text
		{
			get { return this.Caption; }
			set { this.Caption = value; }
		}

		// Summary:
		//     Contains the category client object, e.g., Notebook control.
		// Returns:
		//     The category client object.
		public ICategory Client
		{
			get { return ClientRef; }
			set {
				bool replaced = false;
				// When the selected category already has a client, the old client is told it is
				// being replaced before the swap, and the new one is activated afterwards so the
				// bar keeps showing live content.
				if (Bar != null && Bar.SelectedCategory == this && ClientRef != null) {
					replaced = true;
					Bar.SetCategoryState(this, CategoryStates.Replaced, false);
				}
				ClientRef = value;
				// The mouse handler is the client itself when it implements IDockableBarMouse,
				// otherwise null, so it always follows the current client.
				MouseHandler = value as IDockableBarMouse;
				// The client is linked back to this category; assigning null detaches the old one.
				if (ClientRef != null)
					ClientRef.Category = this;
				if (replaced)
					Bar.ActivateCategory(this, CategoryStates.Active | CategoryStates.Added, false);
			}
		}

		// Summary:
		//     A predefined Category property that can be used for storing any
		//     object (e.g., numbers, strings).
		// Returns:
		//     The category auxiliary data.
		public object Tag
		{
			get { return TagValue; }
			set { TagValue = value; }
		}

		// Summary:
		//     Index of the picture shown on the category button.
		//     To obtain the picture the Image object associated with the category
		//     bar is used.
		// Returns:
		//     The picture index.
		public int Picture
		{
			get { return PictureIndex; }
			set { PictureIndex = value; }
		}

		// Summary:
		//     Gets or sets the category group ID.
		// Returns:
		//     The category group ID.
		public int Group
		{
			get { return GroupId; }
			set { GroupId = value; }
		}

		// Summary:
		//     If disabled, the category cannot be selected.
		// Returns:
		//     True if the category is enabled; otherwise, false.
		public bool Enabled
		{
			get { return ((Options & CategoryOptions.Enabled2) != 0); }
			set {
				if (value)
					Options |= CategoryOptions.Enabled2;
				else
					Options &= ~CategoryOptions.Enabled2;
			}
		}

		// Summary:
		//     Property for selecting or deselecting a category.
		// Returns:
		//     True if the category is active; otherwise, false.
		public bool Active
		{
			get { return (((Options & CategoryOptions.Active2)) != 0); }
			set {
				if (value)
					Options |= CategoryOptions.Active2;
				else {
					Options &= ~CategoryOptions.Active2;
				}
				// Changing the active state only marks the bar dirty; the bar redraws later
				// instead of immediately.
				if (Bar != null) {
					Bar.state |= CategoryBar.CategoryBarFlags.Dirty;
				}
			}
		}

		// Summary:
		//     Property used for hiding/showing a category.
		// Returns:
		//     True when a category is visible and, false if it is hidden.
		public bool Visible
		{
			get { return (((Options & CategoryOptions.Visible2)) != 0); }
			set {
				if (value)
					Options |= CategoryOptions.Visible2;
				else {
					Options &= ~CategoryOptions.Visible2;
				}
				// Hiding or showing a category marks the bar dirty, refreshes this category's
				// state with no extra flags, and repaints at once.
				if (Bar != null) {
					Bar.state |= CategoryBar.CategoryBarFlags.Dirty;
					Bar.SetCategoryState(this, 0, false);
					Bar.RepaintBar();
				}
			}
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			// Enumerating a category forwards to its client, so this throws when no client has
			// been assigned.
			return ClientRef.GetEnumerator();
		}

		#region IUIObject
		int IUIObject.GetCommandMenu()
		{
			return -1;
		}

		void IUIObject.OnCommandEvent(object sender, CommandsEventArgs e, ref bool processed)
		{
			// Command id -1 is treated as the click on this category's own button, which selects
			// it in the bar.
			if (e.nID == -1) {
				Bar.SelectIndex(Bar.Categories.IndexOf(this), false, true);
				processed = true;
			}
		}

		string IUIObject.GetString(UIString str)
		{
			switch (str) {
				case UIString.Value: return this.Caption;
				// The public name has the form "C,<index>"; the third category gives "C,2", and a
				// category no longer in the collection gives "C,-1".
				case UIString.PublicName: return "C," + Bar.Categories.IndexOf(this);
				default: return null;
			}
		}

		object IUIObject.GetValue(UIValue value)
		{
			switch (value) {
				case UIValue.Link:
					Link lnk = new Link();
					// The link is bound to the bar's link host and posts back when followed.
					lnk.Init(this, ((ICategoryBar)Bar).LinkHost, true);
					lnk.PostBack = true;
					return lnk;
				case UIValue.Extension:
					return ((ICategoryBar)Bar).OwnerExtension;
			}

			return null;
		}

		bool IUIObject.MouseTrack(int mx, int my)
		{
			return false;
		}

		#endregion

		#region IHitTestElement
		object IHitTestElement.ContextData
		{
			get { return null; }
		}

		HitType IHitTestElement.HitType
		{
			get { return HitType.Category; }
		}
		#endregion IHitTestElement

		void IScrollBarContainer.UpdateScrollPosition(EmbeddedScrollBar scrollBar)
		{
		}

		/// <summary>
		/// These are bit flags, so the three states combine freely in Options.
		/// </summary>
		internal enum CategoryOptions
		{
			Active2 = 1,
			Enabled2 = 2,
			Visible2 = 4
		}
	}

	#region event args
	// Summary:
	//     The argument for OnCategoryPaint event.
	//
	public sealed class CategoryPaintEventArgs : System.EventArgs
	{
		private IGraphicsEx graphics;
		private Rectangle rectangle;
		private DravoTec.WinForms.CategBar.Internal.ICategoryObject category;
		private DravoTec.WinForms.CategBar.Internal.CategoryPaint paint;

		// Summary:
		//     Constructor.
		// Parameters:
		//   graphics:
		//     The graphics context used for painting.
		//
		//   rect:
		//     The rectangle within which the object will be refreshed.
		//
		//   category:
		//     The embedded client of the category that is repainted.
		//
		//   paint:
		//     Indicates what part of the category is repainted.
		//
		internal CategoryPaintEventArgs(IGraphicsEx graphics, ref Rectangle rect,
										DravoTec.WinForms.CategBar.Internal.ICategoryObject category,
										DravoTec.WinForms.CategBar.Internal.CategoryPaint paint)
		{
			this.graphics = graphics;
			// The rectangle is copied, so later changes to the caller's rectangle do not affect
			// these arguments.
			this.rectangle = rect;
			this.category = category;
			this.paint = paint;
		}

		// Summary:
		//     An object used for painting a custom graphics in a category
		//     bar. The object provides methods and properties for performing
		//     various drawing operations based on known extent rectangle of the
		//     area it is drawn.
		// Returns:
		//     Graphics context.
		public IGraphicsEx GraphicsExt
		{
			get { return graphics; }
		}

		// Summary:
		//     The rectangle that contains information about the area to draw on.
		// Returns:
		//     The rectangle in which the object will be refreshed.
		public Rectangle Rectangle
		{
			get { return rectangle; }
		}

		// Summary:
		//     Contains information about the client of the custom category.
		// Returns:
		//     The embedded client of the category that is repainted.
		public DravoTec.WinForms.CategBar.Internal.ICategoryObject CategoryObject
		{
			get { return category; }
		}

		// Summary:
		//     Indicates what part of the category is repainted.
		// Returns:
		//     The part of the category that is repainted.
		public DravoTec.WinForms.CategBar.Internal.CategoryPaint CategoryPaint
		{
			get { return paint; }
		}
	}

	// Summary:
	//     The argument for the OnCategoryEvent event.
	//
	public sealed class CategoryEventArgs : System.EventArgs
	{
		private Category category;
		private DravoTec.WinForms.CategBar.Internal.ICategoryObject categoryObject;
		private CategoryEvent categoryEvent;
		internal int PosX;
		internal int PosY;

		internal CategoryEventArgs(Category category,
								   DravoTec.WinForms.CategBar.Internal.ICategoryObject categoryObject,
								   CategoryEvent categoryEvent, int x, int y)
		{
			this.category = category;
			this.categoryObject = categoryObject;
			this.categoryEvent = categoryEvent;
			this.PosX = x;
			this.PosY = y;
		}

		// Summary:
		//     The category detected for the event.
		// Returns:
		//     The category detected for the event.
		public Category Category
		{
			get { return category; }
		}

		// Summary:
		//     The category client object, such as a toolbar or listview.
		//
		// Returns:
		//     The ICategoryObject object.
		public ICategoryObject CategoryObject
		{
			get { return categoryObject; }
		}

		// Summary:
		//     The category event (Double click, Click, etc.).
		//
		// Returns:
		//     The CategoryEvent value.
		public CategoryEvent CategoryEvent
		{
			get { return categoryEvent; }
		}

		// Summary:
		//     The X-coordinate of the event.
		// Returns:
		//     The X-coordinate of the event.
		public int X
		{
			get { return PosX; }
			set { PosX = value; }
		}

		// Summary:
		//     The Y-coordinate of the event.
		// Returns:
		//     The Y-coordinate of the event.
		public int Y
		{
			get { return PosY; }
			set { PosY = value; }
		}
	}
	#endregion

	// Summary:
	//     A base class for implementing the CategoryControl client in the CategoryBar
	//     control.
	//
	public abstract class CategoryControl : ICategory
	{
		// Summary:
		//     Creates the client control.
		// Parameters:
		//   parent:
		//     The parent control.
		// Returns:
		//     The created client control.
		protected abstract Control CreateControl(Control parent);
		// Summary:
		//     Determines whether the client control is destroyed when the category
		//     is deactivated.
		//
		// Parameters:
		//   state:
		//     The current state of the category client.
		//
		// Returns:
		//     True if the object has to be destroyed and False if not.
		protected abstract bool ShouldDestroyControl(CategoryStates state);
		// Summary:
		//     Returns the minimum size of the client.
		//
		// Parameters:
		//   gx:
		//     The IGraphicsEx object.
		//
		// Returns:
		//     The minimum size.
		protected abstract System.Drawing.Size GetMinSize(DravoTec.WinForms.Internal.IGraphicsEx gx);

		private Control control;
		private Category category;

		// Summary:
		//     Initializes a new instance of the CategoryControl class.
		//
		protected CategoryControl()
		{
		}

		// Summary:
		//     Dispatches the event to the client.
		//
		// Parameters:
		//   categoryBar:
		//     A CategoryBar object.
		//
		//   state:
		//     The current state of the category client.
		//
		//   user:
		//     True when the change comes from user input.
		//
		void ICategory.Activate(ICategoryBar categoryBar, CategoryStates state, bool user)
		{
			// Activation creates the control once and then reuses it, re-attaching it to the bar's
			// control when it was detached from its parent.
			if ((state & CategoryStates.Active) != 0) {
				if (control == null) {
					control = CreateControl((Control)categoryBar.Control);
					// A new control takes the bar's inside colour; a reused control keeps whatever
					// colour it already has.
					control.BackColor = categoryBar.Colors.Inside;
				}
				else if (control.Parent == null) {
					Control ctrlParent = (Control)categoryBar.Control;
					// When the bar has no control, a detached control stays without a parent but
					// is still made visible.
					if (ctrlParent != null)
						ctrlParent.Controls.Add(control);
				}
				control.Visible = true;
			}
			else if (control != null) {
				// On deactivation the subclass chooses between disposing the control, so the next
				// activation recreates it, or just hiding it.
				if (ShouldDestroyControl(state)) {
					control.Dispose();
					control = null;
				}
				else {
					control.Visible = false;
				}
			}
		}

		// Summary:
		//     Returns the minimum size of the client.
		//
		// Returns:
		//     The minimum size.
		//
		Size ICategory.CalcMinSize(IGraphicsEx gx)
		{
			return GetMinSize(gx);
		}

		// Summary:
		//     Empty method.
		//
		void ICategory.Paint(IGraphicsEx gx, Rectangle rect, ColorButton colors)
		{

		}

		// Summary:
		//     Returns or sets the Painter object that is responsible for painting
		//     this category.
		//
		ICategoryBarPainter ICategory.Painter
		{
			get { return null; }
			set { }
		}

		// Summary:
		//     Gets or sets the bounds of the client control.
		//
		Rectangle ICategory.Bounds
		{
			// Before the first activation, or after the control is destroyed, bounds read as empty
			// and any bounds set are ignored.
			get { return control == null ? Rectangle.Empty : control.Bounds; }
			set { if (control != null) control.Bounds = value; }
		}

		// Summary:
		//     Returns the font of the client control.
		//
		Font ICategory.Font
		{
			// Returns null while no control exists.
			get { return control == null ? null : control.Font; }
		}

		// Summary:
		//     Returns a CategoryFlags enum, that is, the category flags.
		//
		CategoryFlags ICategory.Flags
		{
			get { return 0; }
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			// This client has no enumerable items, so it returns an empty enumerator.
			return new object[0].GetEnumerator();
		}

		// Summary:
		//     Returns or sets the category of this client object.
		// Returns:
		//     The associated category object.
		Category ICategory.Category
		{
			get { return category; } set { category = value; }
		}

		// Summary:
		//     Updates category size.
		void ICategory.UpdateSize()
		{
		}
	}

}
