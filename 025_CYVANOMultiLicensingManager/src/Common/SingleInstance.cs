/*
 * Detects whether another copy of the program is already running, using a named mutex built from
 * the entry assembly's GuidAttribute plus an optional database-and-register suffix. It can also
 * broadcast a window message registered under the same name. Call Start first, because it sets the
 * suffix that both the mutex name and the message id depend on; Stop releases the mutex.
 */
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Globalization;
using System;

namespace CYVANO.MultiLicensingManager.Common
{
	public static class SingleInstance
	{
		private static Mutex mutex = null;
		/// <summary>
		/// This initializer runs before _instanceDatabaseAndRegisterNumber is assigned, so the
		/// suffix is empty here; Start registers the message again with the real suffix.
		/// </summary>
		public static int WMShowfirstinstance = WinApi.RegisterWindowMessage("WM_SHOWFIRSTINSTANCE|" + AssemblyGuid + _instanceDatabaseAndRegisterNumber);
		private static string _instanceDatabaseAndRegisterNumber;

		public static bool Start(bool global, string instanceDatabaseAndRegisterNumber = "")
		{
			_instanceDatabaseAndRegisterNumber = instanceDatabaseAndRegisterNumber;
			WMShowfirstinstance = WinApi.RegisterWindowMessage("WM_SHOWFIRSTINSTANCE|" + AssemblyGuid + _instanceDatabaseAndRegisterNumber);
			string id = string.Format(CultureInfo.InvariantCulture, @"{0}\{1}", global ? "Global" : "Local", AssemblyGuid + instanceDatabaseAndRegisterNumber);
			mutex = new Mutex(true, id, out bool firstInstance);
			return firstInstance;
		}
		public static void Show()
		{
			WinApi.PostMessage((IntPtr)WinApi.HWND_BROADCAST, WMShowfirstinstance, IntPtr.Zero, IntPtr.Zero);
		}
		public static void Stop()
		{
			try
			{
				if (mutex != null)
				{
					mutex.ReleaseMutex();
					mutex.Close();
				}
				mutex = null;
			}
			catch { }
		}
		private static string AssemblyGuid
		{
			get
			{
				object[] attr = Assembly.GetEntryAssembly().GetCustomAttributes(typeof(GuidAttribute), false);
				if (attr.Length == 0)
					throw new System.InvalidOperationException("guid");
				return ((GuidAttribute)attr[0]).Value;
			}
		}
	}
}
