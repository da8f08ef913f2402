/*
 * Internal enum with four states: Idle, Hovering, Dragging and Dropped.
 */
namespace DravoTec.WinForms.CategBar
{
	internal enum CategoryDragState
	{
		Idle,
		Hovering,
		Dragging,
		Dropped
	}
}
