/*
 * Holds the result of hit-testing a category item: the click state and two item indexes, with
 * value equality over all three fields.
 */
using System;
using System.Runtime.InteropServices;

namespace DravoTec.WinForms.CategBar.Internal
{
	[ComVisible(false)]
	public struct DetectInfo
	{
		internal CategoryItem.Click ClickState;
		internal int ItemLocationIndex;
		internal int ItemDetectedIndex;

		public CategoryItem.Click Click {
			get {
				return ClickState;
			}
			set {
				ClickState=value;
			}
		}// property Click

		public int ItemLocation {
			get {
				return ItemLocationIndex;
			}
			set {
				ItemLocationIndex=value;
			}
		}// property ItemLocation

		public int ItemDetected {
			get {
				return ItemDetectedIndex;
			}
			set {
				ItemDetectedIndex=value;
			}
		}// property ItemDetected

		/// <summary>
		/// ValueType.Equals compares every field, so two results are equal only when the click
		/// state and both indexes match.
		/// </summary>
		public override bool Equals(object obj)
		{
			return base.Equals(obj);
		}// function Equals

		public override int GetHashCode()
		{
			// Only the location index is hashed; this stays consistent with Equals because equal
			// values share it.
			return ItemLocationIndex;
		}// function GetHashCode

		public static bool operator == (DetectInfo det1, DetectInfo det2)
		{
			return det1.Equals(det2);
		}// operator

		public static bool operator!=(DetectInfo det1, DetectInfo det2)
		{
			return!det1.Equals(det2);
		}// operator!=

		public int Compare(DetectInfo det2)
		{
			// Returns only 0 or 1, so it reports equality, not an ordering.
			if(!Equals(det2)) {
				return 1;
			}
			return 0;
		}// function Compare
	}// struct
}// namespace
