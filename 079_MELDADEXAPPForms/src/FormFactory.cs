using System;
using MELDADEX.APP.Common;

namespace MELDADEX.APP.Forms {
	/// <summary>
	/// Implements a factory pattern for business objects (list forms and card forms).
	/// </summary>
	public static class FormFactory {
		/// <summary>
		/// Creates a list form and tells it to load without a parameter.
		/// </summary>
		public static void OpenList(IModuleContext ctx, Type type, int ID) {
			OpenList(ctx, type, ID, null);
		}
		/// <summary>
		/// Creates a list form and tells it to load using the given parameter.
		/// </summary>
		public static void OpenList(IModuleContext ctx, Type type, int ID, string param) {
			// The key comes only from ID. The same ID therefore maps to one open child window, and
			// a second call brings that window forward instead of creating a new one.
			string key = frmBase.MakeFormKey(ID);
			if (MDIManager.ActivateChild(ctx.Manager.Controller, key)) {
				return;
			}
			frmBaseList f = (frmBaseList)GetObject(type, ctx);
			f.Init(ListFormAction.List);
			// The form is passed to the MDI manager only when Open returns true. Otherwise it is
			// never shown.
			if (f.Open(param)) {
				MDIManager.OpenChild(ctx.Manager.Controller, f, key);
			}
		}
		/// <summary>
		/// Creates a list form, sets it to list mode, and then displays it as a modal (i.e. a dialog box).
		/// </summary>
		public static void OpenListDialog(IModuleContext ctx, Type type) {
			OpenListDialog(ctx, type, null);
		}
		/// <summary>
		/// Creates a list form and tells it to load using the a given filter.
		/// </summary>
		public static void OpenListDialog(IModuleContext ctx, Type type, string param) {
			// The form is disposed when the modal dialog returns, so each call builds a fresh form
			// and nothing is reused.
			using (frmBaseList f = (frmBaseList)GetObject(type, ctx)) {
				f.Init(ListFormAction.List);
				if (f.Open(param)) {
					MDIManager.OpenDialog(ctx.Manager.Controller, f);
				}
			}
		}
		/// <summary>
		/// Creates a worksheet form.
		/// </summary>
		public static void OpenWorksheet(IModuleContext ctx, Type type, int ID) {
			OpenWorksheet(ctx, type, ID, null);
		}

		public static void OpenWorksheet(IModuleContext ctx, Type type, int ID, string param) {
			string key = frmBase.MakeFormKey(ID);
			if (MDIManager.ActivateChild(ctx.Manager.Controller, key)) {
				return;
			}
			frmBaseListWksh f = (frmBaseListWksh)GetObject(type, ctx);
			f.Init();
			if (f.Open(param)) {
				MDIManager.OpenChild(ctx.Manager.Controller, f, key);
			}
		}
		/// <summary>
		/// Creates a new list form.
		/// </summary>
		/// <remarks>
		/// This method is intended to be used by calls that want the list from passed
		/// back to them to deal with display in the correct order.
		/// </remarks>
		public static T CreateList<T>(IModuleContext ctx) where T: frmBaseList {
			// The wait cursor covers only construction and Init. The caller decides when and where
			// the form is shown.
			using (new WaitCursor()) {
				T t = GetObject(typeof(T), ctx) as T;
				t.Init(ListFormAction.List);
				return t;
			}
		}
		#region Lookup
		/// <summary>
		/// Creates or recycles a lookup form.
		/// </summary>
		/// <remarks>
		/// This method is intended to be used by calls that want the lookup list form passed
		/// back to them to deal with display in the correct order.
		/// </remarks>
		public static T CreateLookup<T>(IModuleContext ctx, int ID) where T: frmBaseList {
			string key = frmBase.MakeFormKey(ID);
			// Lookup forms are kept in the lookup cache by ID, so later calls with the same ID get
			// the same instance back.
			T t = ctx.Manager.LookupForm.Cache.Get(key) as T;
			if (t == null) {
				using (new WaitCursor()) {
					t = GetObject(typeof(T), ctx) as T;
					t.Init(ListFormAction.Lookup);
					ctx.Manager.LookupForm.Cache.Add(key, t);
				}
			}
			// A cached form that is already visible is not handed out a second time. Callers must
			// handle a null result.
			if (t.Visible) return null;
			return t;
		}
		/// <summary>
		/// Creates a lookup form.
		/// </summary>
		public static T CreateLookup<T>(IModuleContext ctx) where T: frmBaseList {
			using (new WaitCursor()) {
				T t = GetObject(typeof(T), ctx) as T;
				t.Init(ListFormAction.Lookup);
				return t;
			}
		}
		/// <summary>CreateLookup</summary>
		/// <remarks>
		/// only to be used for special forms, e.g. query forms over specific business object types.
		/// </remarks>
		public static T CreateLookup<T>(params object[] parameters) where T: frmBaseList {
			using (new WaitCursor()) {
				// The arguments must match a constructor of T. No module context is passed, unlike
				// GetObject.
				T t = Activator.CreateInstance(typeof(T), parameters) as T;
				t.Init(ListFormAction.Lookup);
				return t;
			}
		}
		#endregion
		#region Card
		/// <summary>
		/// Creates a new card form.
		/// </summary>
		/// <remarks>
		/// This method is intended to be used by calls that want the card from passed
		/// back to them to deal with display in the correct leayer.
		/// </remarks>
		public static T CreateCard<T>(IModuleContext ctx) where T: frmBaseCard {
			using (new WaitCursor()) {
				T t = GetObject(typeof(T), ctx) as T;
				t.Init();
				return t;
			}
		}
		/// <summary>
		/// Opens a card form as a dialog.
		/// </summary>
		/// <remarks>
		/// This method is intended to be used for forms that are opened repeatedly,
		/// to avoid a repeated load/unload cycle.  The form is taken from and put back
		/// into the card form cache.
		/// </remarks>
		public static void OpenCard(IModuleContext ctx, Type type, int ID, int key, bool edit) {
			// A record key of 0 means there is no record, so nothing is opened.
			if (key == 0) {
				return;
			}
			try {
				string formKey = formKey = frmBase.MakeFormKey(ID);
				// The form is taken out of the card cache while the dialog runs. It is put back
				// afterwards, even when OpenRecord returned false.
				frmBaseCard f = ctx.Manager.CardForm.Cache.Pick(formKey) as frmBaseCard;
				if (f == null) {
					using (new WaitCursor()) {
						f = GetObject(type, ctx) as frmBaseCard;
						f.Init();
					}
				}
				if (f.OpenRecord(edit ? CardFormAction.Edit : CardFormAction.View, key)) {
					f.ShowDialog();
				}
				ctx.Manager.CardForm.Cache.Add(formKey, f);
			}
			catch (Exception ex) {
				Dialog.HandleError(ex);
			}
		}
		#endregion
		#region GetObject
		/// <summary>
		/// Creates a form using the object passed as an argument.
		/// </summary>
		public static frmBase GetObject(Type type, IModuleContext ctx) {
			if (ctx == null) {
				throw new ArgumentException("context");
			}
			// The type needs a public constructor taking the module context. The result is null if
			// the created object is not a frmBase.
			return Activator.CreateInstance(type, ctx) as frmBase;
		}
		#endregion
	}
}
