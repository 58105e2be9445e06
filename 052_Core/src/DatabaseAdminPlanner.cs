using System;
using System.Collections.Generic;
using MELDADEX.APP.DB;

/// <summary>
/// Provides utility functions to list of administration module.
/// </summary>
class DatabaseAdminPlanner
{
	/// <summary>
	/// The caller's array itself is kept, so later changes to it are seen here.
	/// </summary>
	DatabaseAdminBase[] modules;
	int core;

	/// <summary>
	/// Provides utility functions to list of administration module.
	/// </summary>
	/// <param name="list">Collection of administration modules.</param>
	/// <param name="core">Core module number.</param>
	public DatabaseAdminPlanner(DatabaseAdminBase[] list, int core)
	{
		if (list == null)
		{
			throw new ArgumentNullException("list");
		}
		this.modules = list;
		this.core = core;
	}

	/// <summary>
	/// Obtaining the module by index.
	/// </summary>
	/// <param name="index">Module index.</param>
	/// <returns>The module.</returns>
	public DatabaseAdminBase this[int index]
	{
		get
		{
			if (index < 0 || index >= modules.Length)
			{
				throw new ArgumentOutOfRangeException("index");
			}
			return modules[index];
		}
	}

	/// <summary>
	/// Obtain list of administration avaiable for current databse.
	/// </summary>
	/// <param name="scope">The scope settings.</param>
	/// <returns>List of avaiable database admin actions.</returns>
	public List<DatabaseAdminAction> BuildActions(SqlDatabaseScope scope)
	{
		List<DatabaseAdminAction> list = new List<DatabaseAdminAction>();
		bool check = true;
		bool installed = false;
		// Core modules are evaluated first. Non-core modules are checked, and their IsInstalled
		// read, only when every core module passes.
		for (int i = 0; i < modules.Length; i++)
		{
			DatabaseAdminBase item = modules[i];
			if (item.Module.Number == core)
			{
				if (!item.Check(scope))
				{
					check = false;
				}
				if (item.IsInstalled)
				{
					installed = true;
				}
			}
		}
		if (check)
		{
			for (int i = 0; i < modules.Length; i++)
			{
				DatabaseAdminBase item = modules[i];
				if (item.Module.Number != core)
				{
					if (!item.Check(scope))
					{
						check = false;
					}
					if (item.IsInstalled)
					{
						installed = true;
					}
				}
			}
		}
		// On any failure, upgrade is offered if a checked module reports installed, and install
		// otherwise. If all pass, the zero action is offered. Remove and script actions are always
		// appended.
		if (!check)
		{
			if (installed)
			{
				list.Add(DatabaseAdminAction.GetUpgradeAction());
			}
			else
			{
				list.Add(DatabaseAdminAction.GetInstallAction());
			}
		}
		else
		{
			list.Add(DatabaseAdminAction.GetZeroAction());
		}
		// zmazanie:
		list.Add(DatabaseAdminAction.GetRemoveAction());
		list.Add(DatabaseAdminAction.GetScriptAction());
		return list;
	}

	/// <summary>
	/// Filling the list of scripts to administracion.
	/// </summary>
	/// <param name="scripts">List of scripts.</param>
	/// <param name="scope">The scope settings.</param>
	/// <param name="type">The administration type.</param>
	public void CollectScripts(List<DatabaseAdminScriptBase> scripts, SqlDatabaseScope scope,
		DatabaseAdminActionEnum type)
	{
		// For every type but Remove, core scripts come before the others. For Remove they come
		// last, so the core is removed after the other modules.
		bool pre = type != DatabaseAdminActionEnum.Remove;

		if (pre)
		{
			for (int i = 0; i < modules.Length; i++)
			{
				DatabaseAdminBase item = modules[i];

				if (item.Module.Number == core)
				{
					DatabaseAdminScriptBase script = item.GetActionScript(scope, type);
					// A null script means the module has nothing to run, and nothing is added.
					if (script != null)
					{
						scripts.Add(script);
					}
				}
			}
		}
		// Scripts are appended to the given list, which is never cleared.
		for (int i = 0; i < modules.Length; i++)
		{
			DatabaseAdminBase item = modules[i];

			if (item.Module.Number != core)
			{
				DatabaseAdminScriptBase script = item.GetActionScript(scope, type);
				if (script != null)
				{
					scripts.Add(script);
				}
			}
		}
		if (!pre)
		{
			for (int i = 0; i < modules.Length; i++)
			{
				DatabaseAdminBase item = modules[i];

				if (item.Module.Number == core)
				{
					DatabaseAdminScriptBase script = item.GetActionScript(scope, type);
					if (script != null)
					{
						scripts.Add(script);
					}
				}
			}
		}
	}
}
