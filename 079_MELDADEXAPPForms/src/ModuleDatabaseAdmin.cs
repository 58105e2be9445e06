/*
 * Collects database admin objects from the modules and gives a database fault to each module whose
 * database is not up to date; Apply takes the array that Select returns.
 */
using System;
using System.Collections.Generic;
using MELDADEX.APP.DB;

namespace MELDADEX.APP.Forms {
	public static class ModuleDatabaseAdmin {
		public static DatabaseAdminBase[] Select(SortedList<int, ModuleContextBase> modules) {
			if (modules == null) {
				throw new ArgumentNullException("modules");
			}
			List<DatabaseAdminBase> list = new List<DatabaseAdminBase>();
			ModuleContextBase m;
			DatabaseAdminBase a;
			// Runs in the list's sorted key order; modules that return no admin object are left
			// out.
			foreach (KeyValuePair<int, ModuleContextBase> kvp in modules ) {
				m = kvp.Value;
				if (m.Fault != null && m.Fault.Source == ModuleContextFaultEnum.Init) {
					// If the module had an init error, warnings for the database will also occur.
					// These should be avoided to reduce confusion.
					continue;
				}
				a = kvp.Value.GetDatabaseAdmin();
				if (a != null) {
					list.Add(a);
				}
			}
			return list.ToArray();
		}
		public static void Apply(DatabaseAdminBase[] list, SortedList<int, ModuleContextBase> modules) {
			// A null or empty list returns before modules is checked.
			if (list == null || list.Length == 0) {
				return;
			}
			if (modules == null) {
				throw new ArgumentNullException("modules");
			}
			ModuleContextBase m;
			foreach (DatabaseAdminBase a in list) {
				if (!a.IsUpToDate) {
					modules.TryGetValue(a.Module.Key, out m);
					// Keeps any fault already set, and skips admins whose module key is not in the
					// list, because TryGetValue then leaves m null.
					if (m != null && m.Fault == null) {
						m.Fault = ModuleContextFault.GetDatabaseFault();
					}
				}
			}
		}
	}
}
