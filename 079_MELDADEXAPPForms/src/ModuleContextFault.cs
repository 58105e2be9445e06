/*
 * Describes why a module context failed: a source (Init or Load), a number and a display title.
 * Factory methods build the common faults, taking their titles from resource text.
 */
using MELDADEX.APP.Common;

namespace MELDADEX.APP.Forms {
	public class ModuleContextFault {
		/// <summary>
		/// Numbers stored by the factory methods below; FAULT_CORE and FAULT_DEPENDENCY both equal
		/// 1.
		/// </summary>
		public const int FAULT_CORE         = 1;
		public const int FAULT_DEPENDENCY   = 1;
		public const int FAULT_DATABASE     = 2;
		public const int FAULT_SERVICE      = 3;
		public const int FAULT_ERROR        = 5;
		#region member variables
		private ModuleContextFaultEnum _source;
		private int _number;
		private string _title;
		#endregion
		#region ctor
		public ModuleContextFault(ModuleContextFaultEnum source, int number, string title) {
			_source = source;
			_number = number;
			_title = title;
		}
		#endregion
		#region persistent properties
		public ModuleContextFaultEnum Source {
			get { return _source; }
		}
		public int Number {
			get { return _number; }
		}
		public string Title {
			get { return _title; }
		}
		#endregion
		#region override
		/// <summary>
		/// Prefixes the source for Init and Load faults, e.g. a load-time dependency fault prints
		/// as "Load: " followed by its title; any other source prints the title alone.
		/// </summary>
		public override string ToString() {
			switch (_source) {
			case ModuleContextFaultEnum.Init:
				return "Init: " + _title;
			case ModuleContextFaultEnum.Load:
				return "Load: " + _title;
			default:
				return _title;
			}
		}
		#endregion
		#region common
		public static ModuleContextFault GetCoreFault() {
			return new ModuleContextFault(ModuleContextFaultEnum.Init, FAULT_CORE, ResAppText.Text("TXT_FAULT_CORE"));
		}
		/// <summary>
		/// The init flag picks the source: true gives Init and false gives Load.
		/// </summary>
		public static ModuleContextFault GetDependencyFault(bool init) {
			return new ModuleContextFault((init ? ModuleContextFaultEnum.Init : ModuleContextFaultEnum.Load), FAULT_DEPENDENCY, ResAppText.Text("TXT_FAULT_DEPENDENCY"));
		}
		public static ModuleContextFault GetDatabaseFault() {
			return new ModuleContextFault(ModuleContextFaultEnum.Load, FAULT_DATABASE, ResAppText.Text("TXT_FAULT_DATABASE"));
		}
		public static ModuleContextFault GetServiceFault() {
			return new ModuleContextFault(ModuleContextFaultEnum.Load, FAULT_SERVICE, ResAppText.Text("TXT_FAULT_SERVICE"));
		}
		/// <summary>
		/// Uses the caller's message as the title instead of resource text.
		/// </summary>
		public static ModuleContextFault GetErrorFault(string error) {
			return new ModuleContextFault(ModuleContextFaultEnum.Load, FAULT_ERROR, error);
		}
		#endregion
	}
}
