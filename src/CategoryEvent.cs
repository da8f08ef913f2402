namespace DravoTec.WinForms.CategBar
{
	#region CategoryEvent

	/// <summary>
	/// Enumeration of category events
	/// </summary>
	public enum CategoryEvent
	{
		CategoryChanged,
		SelectionChanged,
		Check,
		ContextMenu,
		CategoryResized,
		CategoryScrolled,
		
		/// <summary>
		/// Raised to ask for a minimum size, not for a user action.
		/// </summary>
		CalcMinSize
	}
	#endregion
}
