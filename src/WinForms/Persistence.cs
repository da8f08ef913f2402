using System;
using System.Drawing;

namespace DravoTec.WinForms.Internal
{
	[Flags]
	public enum ObjFlags
	{
		None					= 0x0000,
		NoDefaultConstructor	= 0x0001	// loading fills the object passed instead of making one
	}

	/// <summary>
	/// An object that saves and loads its settings through a store.
	/// </summary>
	public interface IPersistable
	{
		void Serialize(bool saving, IPersistBase pers);
	}

	/// <summary>
	/// A store made for saving or for loading: each call keeps a value under its name, or gives
	/// back what was kept.
	/// </summary>
	public interface IPersistBase
	{
		void Serialize(string name, ref int value, int defaultValue);
		void Serialize(string name, ref Color value);
		object Serialize(string name, object value, object defaultValue);
		object Serialize(string name, object value, object defaultValue, ObjFlags flags);
	}
}
