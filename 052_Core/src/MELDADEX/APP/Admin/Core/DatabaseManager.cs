using System;
using System.Collections.Generic;
using MELDADEX.APP.DB;
using System.Windows.Forms;
using MELDADEX.APP.Resources;
using MELDADEX.APP.Core;

namespace MELDADEX.APP.Admin.Core
{
	/// <summary>
	/// Menedzer, ktory vykonava jednotlive operacie nad databazou so strukturou.
	/// </summary>
	public static class DatabaseManager
	{
		/// <summary>
		/// Skontrolovanie konzistenstnosti databazy a v pripade potreby jej opravu.
		/// </summary>
		/// <param name="contex">Inforamcie o databaze a pripojeni.</param>
		/// <param name="mode">Rezim:
		/// 0 - kontrola bez otazky
		/// 1 - kontrola s otazkou
		/// 2 a viac - ticha oprava a nasledna kontrola
		/// </param>
		/// <param name="list">Zoznam modulov, ktore sa maju checute, ci sa tykaju databazy.</param>
		/// <param name="core">Cislo modulu z casti jadro.</param>
		/// <returns>True, ak je databaza v poriadku.</returns>
		public static bool Check(IDatabaseContext contex, int mode, DatabaseAdminBase[] list, int core)
		{
			// A null or empty list returns true before the context is checked, so a null context
			// passes when there is nothing to check.
			if (list == null || list.Length == 0) // nema cia robit ak je mod ber ziadnom dotknutych modulov
			{
				return true;
			}
			if (contex == null)
			{
				throw new ArgumentNullException("contex");
			}

			List<DatabaseAdminScriptBase> scripts = new List<DatabaseAdminScriptBase>();

			SqlDatabaseScope scope = contex.Database.DefaultScope;
			DatabaseAdminPlanner util = new DatabaseAdminPlanner(list, core);

			// Modes 2 and above repair silently. If every module already passes, return at once.
			// Otherwise run the upgrade scripts and fall through to the normal check.
			if (mode > 1) // robime aj opravu?
			{
				if (CheckList(scope, list, core))
				{
					return true;
				}
				else
				{
					// pokusime sa vytvorit potrebne skripty na upravu databazy:
					util.CollectScripts(scripts, scope, DatabaseAdminActionEnum.Upgrade);

					// rovno robime upravu databazy
					SqlScriptRunner.ExecuteScripts(scripts, contex.Database);
					util.BuildActions(scope);
				}
			}
			// After a repair the mode is still above 1, so a non-core module that still fails
			// prompts the user.
			return Check(scope, mode, list, core);
		}

		// kontrola databazy skriptmi:
		private static bool CheckList(SqlDatabaseScope scope, DatabaseAdminBase[] list, int core)
		{
			for (int i = 0; i < list.Length; i++)
			{
				DatabaseAdminBase item = list[i];
				if (!item.Check(scope))
				{
					return false;
				}
			}
			return true;
		}

		// kontrola databazy:
		private static bool Check(SqlDatabaseScope scope, int mode, DatabaseAdminBase[] list, int core)
		{
			bool check = true;

			for (int i = 0; i < list.Length; i++)
			{
				DatabaseAdminBase item = list[i];

				// Core modules are checked first, and a failure throws without asking, in every
				// mode.
				if (item.Module.Number == core && !item.Check(scope))
				{
					throw new MessageException(item.ErrorMessage);
				}
			}

			for (int i = 0; i < list.Length; i++)
			{
				DatabaseAdminBase item = list[i];

				// Failing non-core modules are ignored in mode 0. Otherwise OK records the failure
				// and continues, while Cancel aborts with CancelException.
				if (item.Module.Number != core && !item.Check(scope) && mode > 0)
				{
					// otazka, ci pokracovat:
					if (DialogHelper.ConfirmContinue(item.ErrorMessage))
					{
						check = false;
					}
					else
					{
						throw new CancelException(item.ErrorMessage);
					}
				}
			}

			// False only if the user accepted at least one non-core failure. Mode 0 failures still
			// give true.
			return check;
		}

		/// <summary>
		/// Administracia databazy.
		/// </summary>
		/// <param name="context">Informacje o databaze.</param>
		/// <param name="list">Zoznam DatabaseAdminBase.</param>
		/// <param name="core">Jadro, hlavny modul.</param>
		/// <returns>True, ak probehla administracia.</returns>
		public static bool Admin(IDatabaseContext context, DatabaseAdminBase[] list, int core)
		{
			// Unlike Check, an empty list returns false here.
			if (list == null || list.Length == 0)
			{
				return false;
			}
			if (context == null)
			{
				throw new ArgumentNullException("context");
			}
			bool executed = false;
			try
			{
				using (frmAdmin form = new frmAdmin())
				{
					// Any exception from loading or showing the dialog is reported in a message
					// box rather than thrown.
					if (form.LoadForm(context, list, core))
					{
						form.ShowDialog();
						executed = form.Executed;
					}
				}
			}
			catch (Exception e)
			{
				DialogHelper.ShowError(e.Message);
			}
			return executed;
		}
	}
}
