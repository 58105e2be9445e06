/*
 * Loads and saves per-user list-form data (record limit, grid settings and numbered layouts)
 * through the context proxy as login-data records, and keeps each loaded result in a cache keyed
 * by object id. On a cache miss, GetListData builds an rrListData from the stored records. Each
 * Save or Restore method posts one record and then drops the cached entry, so the next GetListData
 * reads it again. A subclass may override the virtual methods to keep the data elsewhere.
 */
using System;
using System.Collections.Generic;
using MELDADEX.APP.BO;
using MELDADEX.APP.Common;
using MELDADEX.APP.DB;

namespace MELDADEX.APP.Forms {
	public class FormSettings {
		private readonly IModuleManager _app;
		private readonly MiniCache _cache;
		/// <summary>
		/// These defaults are what the Settings and Printing properties return; GetListData does
		/// not read them.
		/// </summary>
		private rrListSettings _settings;
		private rrListPrinting _printing;
		private int _maxlistrows;
		/// <summary>
		/// For a subclass that keeps the list data its own way (overriding the methods below).
		/// </summary>
		protected FormSettings() : this(null) {
		}
		public FormSettings(IModuleManager app) {
			_app = app;
			_cache = MiniCacheManager.Create("FORM", 50, 10);
			_settings = new rrListSettings();
			_settings.AutoFit = rrGridAutoFit.All;
			_settings.SearchBox = true;
			_printing = new rrListPrinting(0, false);
		}
		public int MaxListRows {
			get { return _maxlistrows; }
		}
		public rrListSettings Settings {
			get { return _settings; }
		}
		public rrListPrinting Printing {
			get { return _printing; }
		}
		public virtual rrListData GetListData(string objectid) {
			string key = objectid;
			List<rrListLayout> ll = new List<rrListLayout>();
			rrListLayout l;
			rrListData ld = _cache.Get(key) as rrListData;
			if (ld == null) {
				ld = new rrListData();
				// The record Type picks the field: 1 parses Text as the record limit, 2 and 3
				// decode Data, and any other type is ignored.
				foreach (recSysLoginData rec in (recSysLoginData[])_app.Context.Proxy.Select(null, typeof(aoSysLoginData), null, null, BuildKey(objectid), null)) {
					switch (rec.Type) {
					case 1:
						ld.RecLimit = new rrListRecLimit(rec.Text);
						break;
					case 2:
						ld.Settings = (rrListSettings)ObjectEncoder.TryParse(rec.Data, typeof(rrListSettings), null);
						break;
					case 3:
						l = (rrListLayout)ObjectEncoder.TryParse(rec.Data, typeof(rrListLayout), null);
						if (l != null) {
							// Pads the list with nulls so each layout lands at its own Number,
							// e.g. a single layout numbered 2 gives Layouts [null, null, layout].
							while (ll.Count <= rec.Number) {
								ll.Add(null);
							}
							ll[rec.Number] = l;
						}
						break;
					}
				}
				// With no layouts, Layouts keeps whatever value rrListData sets by default.
				if (ll.Count > 0) {
					ld.Layouts = ll.ToArray();
				}
				_cache.Add(key, ld);
			}
			return ld;
		}
		public virtual void InvalidateData(string objectid) {
			string key = objectid;
			_cache.Remove(key);
		}
		public virtual void SaveRecLimit(string objectid, rrListRecLimit reclimit) {
			if (reclimit == null) {
				throw new ArgumentNullException("reclimit");
			}
			recSysLoginData rec = new recSysLoginData();
			rec.Type = 1;
			rec.Text = reclimit.ToString();
			PostRecord(objectid, rec, null);
		}
		public virtual void SaveSettings(string objectid, rrListSettings settings) {
			if (settings == null) {
				throw new ArgumentNullException("settings");
			}
			recSysLoginData rec = new recSysLoginData();
			rec.Type = 2;
			rec.Data = ObjectEncoder.ToString(settings);
			PostRecord(objectid, rec, null);
		}
		public virtual void RestoreSettings(string objectid) {
			recSysLoginData rec = new recSysLoginData();
			rec.Type = 2;
			// Posts with the parameter "D" and no Data, where the Save methods pass null.
			PostRecord(objectid, rec, "D");
		}
		public virtual void SaveLayout(string objectid, byte number, rrListLayout layout) {
			if (layout == null) {
				throw new ArgumentNullException("layout");
			}
			recSysLoginData rec = new recSysLoginData();
			rec.Type = 3;
			rec.Number = number;
			rec.Data = ObjectEncoder.ToString(layout);
			PostRecord(objectid, rec, null);
		}
		public virtual void RestoreLayout(string objectid, byte number) {
			recSysLoginData rec = new recSysLoginData();
			rec.Type = 3;
			rec.Number = number;
			PostRecord(objectid, rec, "D");
		}
		private void PostRecord(string objectid, recSysLoginData rec, string param) {
			_app.Context.Proxy.Post(null, typeof(aoSysLoginData), rec, BuildKey(objectid), param);
			InvalidateData(objectid);
		}
		/// <summary>
		/// Prefixes the user id so stored records are per user, e.g. user 7 and object "ITEMS" give
		/// "7:ITEMS"; the cache key is the object id alone.
		/// </summary>
		private string BuildKey(string objectid) {
			return string.Format("{0}:{1}", _app.Context.Access.UserID, objectid);
		}
	}
}
