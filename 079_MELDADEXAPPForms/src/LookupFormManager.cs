/*
 * Owns the lookup-form cache and the default lookup rule that module contexts hand out; Close
 * flushes the cache.
 */
using MELDADEX.APP.Common;

namespace MELDADEX.APP.Forms
{
    public class LookupFormManager {
		protected readonly IModuleManager _app;
		private MiniCache _cache;
		private LookupFormRuleExpiry _rule;
		public LookupFormManager(IModuleManager app) {
			_app = app;
			_cache = MiniCacheManager.Create("LOOKUPFORM", 10, 10);
			_rule = new LookupFormRuleExpiry();
		}
		public MiniCache Cache {
			get { return _cache; }
		}
		public ILookupFormRule DefaultRule {
			get { return _rule; }
		}
		public void Close() {
			_cache.Flush();	// clear cache
		}
	}
}
