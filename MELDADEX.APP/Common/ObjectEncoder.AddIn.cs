using System;
using System.Runtime.Serialization;

namespace MELDADEX.APP.Common
{
	public static partial class ObjectEncoder
	{
		/// <summary>
		/// Set by the POS add-ins and the AR remoting API: objects are then read back by the type
		/// and assembly names written with them, from the assemblies this process has, so that
		/// records written by another build of the add-in's assemblies are still read.
		/// </summary>
		public static bool POSAddIn { get; set; }

		private class AddInBinder : SerializationBinder
		{
			public override Type BindToType(string assemblyName, string typeName)
			{
				return Type.GetType(String.Format("{0}, {1}", typeName, assemblyName));
			}
		}
	}
}
