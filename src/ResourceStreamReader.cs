using System;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Reflection;
using System.Globalization;

namespace DravoTec.WinForms.CategBar
{
	/// <summary>
	/// Reads category images and data records from an embedded resource set; data records are
	/// base64 strings decoded into a binary stream that ReadNumber and ReadString then read in
	/// sequence.
	/// </summary>
	internal sealed class ResourceStreamReader: ICategoryImageSource
	{
		private BinaryReader reader;
		private ResourceManager manager;
		private ResourceSet resources;
		private byte[] data;
		private string assemblyName;

		public ResourceStreamReader(string assemblyName, string resourceName)
		{
			this.assemblyName=assemblyName;

			// With no assembly name the resource name is passed straight to ResourceSet, which
			// treats it as a file name; otherwise it is resolved inside the executing assembly.
			if(this.assemblyName==null) {
				resources=new ResourceSet(resourceName);
			}else{
				manager=CreateResourceManager(this.assemblyName+resourceName);
				// Invariant culture with tryParents true, so lookups fall back to the neutral
				// resources rather than any UI culture.
				resources=manager.GetResourceSet(CultureInfo.InvariantCulture, true, true);
			}
		}// constructor

		private static string MakeResourceName(string resourceName)
		{
			// CategoryPartMask is used only to obtain that enum's namespace, so resource names are
			// qualified with the same namespace.
			return typeof(CategoryPartMask).Namespace+"."+resourceName;
		}// function MakeResourceName

		private static ResourceManager CreateResourceManager(string resourceName)
		{
			return new ResourceManager(MakeResourceName(resourceName), Assembly.GetExecutingAssembly());
		}// function CreateResourceManager

		Bitmap ICategoryImageSource.LoadImage(string resourceID)
		{
			return (Bitmap) resources.GetObject(resourceID, true);
		}// function LoadImage

		int ICategoryImageSource.ReadNumber()
		{
			// Valid only after OpenData returned true; reads a 16-bit number from the current data
			// record.
			return reader.ReadInt16();
		}// function ReadNumber

		string ICategoryImageSource.ReadString()
		{
			return reader.ReadString();
		}// function ReadString

		/// <summary>
		/// Decodes the named resource into a fresh reader and returns false when the resource is
		/// absent, leaving any earlier reader in place.
		/// </summary>
		bool ICategoryImageSource.OpenData(string resourceID)
		{
			string encoded=(string) resources.GetObject(resourceID, true);
			if(encoded==null) {
				return false;
			}
			data=Convert.FromBase64String(encoded);
			MemoryStream ms=new MemoryStream(data, false);
			reader=new BinaryReader(ms);
			return true;
		}// function OpenData

		void ICategoryImageSource.Reset()
		{
			FreeResources();
		}// function Reset

		public void Dispose()
		{
			FreeResources();
			manager=null;
			// The resource set is disposed only here, so Reset keeps images loadable while
			// releasing the data stream.
			if(resources!=null) {
				resources.Dispose();
				resources=null;
			}
		}// function Dispose

		private void FreeResources()
		{
			if(reader!=null) {
				reader.Close();
				reader=null;
			}
		}// function FreeResources
	}// class
}// namespace
