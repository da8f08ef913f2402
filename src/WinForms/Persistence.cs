using System;
using System.Collections.Generic;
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

	/// <summary>
	/// A store kept in memory: made for saving, it keeps what the objects write; made over a saved
	/// store, it gives that back to the objects that load.
	/// </summary>
	public class PersistStore : IPersistBase
	{
		private Dictionary<string, object> values;
		private bool saving;
		// The type of the object a nested store was saved from
		private Type kept;

		/// <summary>
		/// A store for saving.
		/// </summary>
		public PersistStore()
		{
			values = new Dictionary<string, object>();
			saving = true;
		}

		/// <summary>
		/// A store for loading what saved was given.
		/// </summary>
		public PersistStore(PersistStore saved)
		{
			values = saved.values;
			kept = saved.kept;
		}

		public void Serialize(string name, ref int value, int defaultValue)
		{
			value = (int)Serialize(name, value, defaultValue);
		}

		public void Serialize(string name, ref Color value)
		{
			value = (Color)Serialize(name, value, value);
		}

		public object Serialize(string name, object value, object defaultValue)
		{
			object stored;
			if (saving)
				values[name] = value;
			else
				value = values.TryGetValue(name, out stored) ? stored : defaultValue;
			return value;
		}

		/// <summary>
		/// Keeps an IPersistable in a nested store; loading makes a new object of the saved type,
		/// or with NoDefaultConstructor fills the one passed.
		/// </summary>
		public object Serialize(string name, object value, object defaultValue, ObjFlags flags)
		{
			object stored;
			if (saving)
			{
				PersistStore nested = new PersistStore();
				nested.kept = value.GetType();
				((IPersistable)value).Serialize(true, nested);
				values[name] = nested;
				return value;
			}
			if (!values.TryGetValue(name, out stored))
				return defaultValue;
			PersistStore load = new PersistStore((PersistStore)stored);
			if ((flags & ObjFlags.NoDefaultConstructor) == 0)
				value = Activator.CreateInstance(load.kept);
			((IPersistable)value).Serialize(false, load);
			return value;
		}
	}
}
