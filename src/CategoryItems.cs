using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Security.Permissions;
using DravoTec.WinForms;
namespace DravoTec.WinForms.CategBar
{
	/// <summary>
	/// Collection of CategoryItem objects. Used throughout the Category Bar.
	/// </summary>
	public sealed class CategoryItems : IEnumerable
	{
		internal ArrayList Entries;
		internal CategoryItem ParentItem;
		internal CategoryList ParentList;

		/// <summary>
		/// Creates a new CategoryItems.
		/// </summary>
		public CategoryItems()
		{
			this.Entries = new ArrayList(4);
		}

		/// <param name="parent">Speficies the parent item.</param>
		/// <summary>
		/// Creates a new CategoryItems.
		/// </summary>
		public CategoryItems(CategoryItem parent) : this()
		{
			this.ParentItem = parent;
			// Without a parent item, ParentList stays unset.
			if (parent != null)
			{
				this.ParentList = parent.OwnerList;
			}
		}

		/// <param name="list">Speficies the list.</param>
		/// <summary>
		/// Creates a new CategoryItems.
		/// </summary>
		public CategoryItems(CategoryList list) : this()
		{
			this.ParentList = list;
		}

		/// <summary>
		/// Gets a reference to a category in the collection.
		/// </summary>
		public CategoryItem this[int n]
		{
			get
			{
				// Reading past the end grows the collection with blank entries, so reading index 5
				// of a 2-entry collection leaves 6 entries. A negative index is passed straight to
				// the ArrayList, which throws.
				if (this.Count <= n)
				{
					this.EnsureCount(n + 1);
				}
				return (CategoryItem)this.Entries[n];
			}
		}

		/// <summary>
		/// Number of categories in the collection.
		/// </summary>
		public int Count
		{
			get
			{
				return this.Entries.Count;
			}
			set
			{
				int n = this.Entries.Count;
				if (n > value)
				{
					// Shrinking drops entries from the end: going from 6 to 4 removes indices 4
					// and 5.
					this.Entries.RemoveRange(value, n - value);
				}
				else if (n < value)
				{
					this.EnsureCount(value);
				}
			}
		}

		/// <summary>
		/// Removes all categories.
		/// </summary>
		public void Clear()
		{
			// The selection is cleared first, while its item can still be unmarked.
			if (this.ParentList != null)
				this.ParentList.SelectedIndex = -1;
			this.Entries.Clear();
		}

		/// <summary>
		/// Adds a new category to the collection and returns it.
		/// </summary>
		public CategoryItem Add()
		{
			CategoryItem categoryItem = new CategoryItem(this.ParentList, this.ParentItem);
			this.Entries.Add(categoryItem);
			return categoryItem;
		}

		/// <param name="item">Specifies the category to add.</param>
		/// <summary>
		/// Adds an existing category to the collection.
		/// </summary>
		public void Add(CategoryItem item)
		{
			// An existing item is moved under this collection's list and parent item, replacing
			// whatever it held before.
			item.OwnerList = this.ParentList;
			item.ParentItem = this.ParentItem;
			this.Entries.Add(item);
		}

		/// <param name="item">Specifies the category to remove.</param>
		/// <summary>
		/// Removes the specified item.
		/// </summary>
		public void Remove(CategoryItem item)
		{
			int index;
			if ((index = this.IndexOf(item)) != -1)
			{
				this.RemoveAt(index);
			}
		}

		/// <param name="index">Index of category to remove.</param>
		/// <summary>
		/// Removes the specified item.
		/// </summary>
		public void RemoveAt(int index)
		{
			// The selection is cleared when the removed index is the selected one, and follows its
			// item down when an earlier one is removed.
			if (this.ParentList != null && this.ParentList.SelectedIndex == index)
			{
				this.ParentList.SelectedIndex = -1;
			}
			else if (this.ParentList != null && this.ParentList.SelectedIndex > index)
			{
				--this.ParentList.selectedIndex;
			}
			this.Entries.RemoveAt(index);
		}

		/// <param name="text">Specifies the text to look for.</param>
		/// <summary>
		/// Finds the first category matching the specified text.
		/// </summary>
		public int FindText(string text)
		{
			int index = 0;
			foreach (CategoryItem item in this.Entries)
			{
				// The comparison is case-sensitive, and the first match wins when labels repeat.
				if (item.Text == text)
				{
					return index;
				}
				index++;
			}
			return -1;
		}

		/// <summary>
		/// Returns IEnumerator for use with foreach.
		/// </summary>
		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.Entries.GetEnumerator();
		}

		void EnsureCount(int count)
		{
			while (this.Entries.Count < count)
			{
				// Filler entries get the same list and parent as entries created by Add().
				this.Entries.Add(new CategoryItem(this.ParentList, this.ParentItem));
			}
		}

		/// <param name="item">Item to locate.</param>
		/// <summary>
		/// Returns the index of a specified category.
		/// </summary>
		public int IndexOf(CategoryItem item)
		{
			return this.Entries.IndexOf(item);
		}
	}
}
