/*
 * Creates module contexts by reflection through a constructor that takes the manager and business
 * context; the string overload throws if the type name cannot be resolved.
 */
using System;

namespace MELDADEX.APP.Forms {
	public static class ModuleFactory {
		public static ModuleContextBase GetObject(string type, IModuleManager manager, MELDADEX.APP.BO.IBusinessContext context) {
			return GetObject(Type.GetType(type, true), manager, context);
		}
		public static ModuleContextBase GetObject(Type type, IModuleManager manager, MELDADEX.APP.BO.IBusinessContext context) {
			if (manager == null) {
				throw new ArgumentException("manager");
			}
			return Activator.CreateInstance(type, manager, context) as ModuleContextBase;
		}
	}
}
