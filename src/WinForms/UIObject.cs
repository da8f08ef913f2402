using System;

namespace DravoTec.WinForms.Internal
{
	public enum HitType
	{
		Category,
		CategBarItem
	}

	/// <summary>
	/// Strings a UI object answers; each pair is one value under two names.
	/// </summary>
	public enum UIString
	{
		Text,
		Value		= Text,
		Subject,
		PublicName	= Subject
	}

	/// <summary>
	/// Values a UI object answers; each pair is one value under two names.
	/// </summary>
	public enum UIValue
	{
		PostBack,
		Link		= PostBack,
		Extensions,
		Extension	= Extensions
	}

	/// <summary>
	/// An element found by hit testing.
	/// </summary>
	public interface IHitTestElement
	{
		object ContextData { get; }
		HitType HitType { get; }
	}

	/// <summary>
	/// An object of the user interface that takes commands and answers its strings and values.
	/// </summary>
	public interface IUIObject : IHitTestElement
	{
		int GetCommandMenu();
		void OnCommandEvent(object sender, CommandsEventArgs e, ref bool processed);
		string GetString(UIString str);
		object GetValue(UIValue value);
		bool MouseTrack(int x, int y);
	}

	/// <summary>
	/// The owner's extension handed to UI objects.
	/// </summary>
	public interface IExtensionX
	{
	}

	/// <summary>
	/// A host that links point into.
	/// </summary>
	public interface ILinkHost
	{
	}

	public class CommandsEventArgs : EventArgs
	{
		public readonly int nID;

		public CommandsEventArgs(int id)
		{
			nID = id;
		}
	}

	/// <summary>
	/// A link to a UI object in its host.
	/// </summary>
	public class Link
	{
		private object target;
		private ILinkHost host;
		private bool enabled;
		private bool postBack;

		public void Init(object target, ILinkHost host, bool enabled)
		{
			this.target = target;
			this.host = host;
			this.enabled = enabled;
		}

		public object Target
		{
			get {return target;}
		}

		public ILinkHost Host
		{
			get {return host;}
		}

		public bool Enabled
		{
			get {return enabled;}
		}

		/// <summary>
		/// Following the link posts back to its target.
		/// </summary>
		public bool PostBack
		{
			get {return postBack;}
			set {postBack = value;}
		}
	}
}
