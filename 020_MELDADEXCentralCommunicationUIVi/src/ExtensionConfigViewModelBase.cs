/*
 * Holds one extension's typed configuration, with its connection string, hub settings, extension
 * configuration and flash context, as bindable properties that raise change notifications through
 * SetProperty. Callers use the non-generic interface to reload or save, and those calls forward to
 * protected virtual hooks that subclasses override. The default save hands Config to
 * ExtensionConfig, so ExtensionConfig must be set before saving.
 */
using MELDADEX.Communication.Flash.Components;
using MELDADEX.Communication.Flash.Components.Services.Configurations;
using MELDADEX.Framework.UI.MVVM;

namespace MELDADEX.Central.Communication.UI.ViewModels;

/// <summary>
/// Lets callers trigger reload and save without knowing the config type.
/// </summary>
public interface IExtensionConfigViewModel : System.ComponentModel.INotifyPropertyChanged
{
	void ReloadConfig();
	void SaveConfig();
}

public abstract class ExtensionConfigViewModelBase<TConfig> : ViewModelBase, IExtensionConfigViewModel
{
	private TConfig config;
	private string connectionString;
	private MELDADEXFlashHubConfig hubConfig;
	private MELDADEXFlashExtensionConfiguration extensionConfig;
	private IRMHFlashContext flashContext;

	#region Public Visible Properties

	public TConfig Config
	{
		get => config;
		set => SetProperty(ref config, value);
	}

	public string ConnectionString
	{
		get => connectionString;
		set => SetProperty(ref connectionString, value);
	}

	public MELDADEXFlashHubConfig HubConfig
	{
		get => hubConfig;
		set => SetProperty(ref hubConfig, value);
	}

	public MELDADEXFlashExtensionConfiguration ExtensionConfig
	{
		get => extensionConfig;
		set => SetProperty(ref extensionConfig, value);
	}

	public IRMHFlashContext FlashContext
	{
		get => flashContext;
		set => SetProperty(ref flashContext, value);
	}

	#endregion

	#region Interface Methods

	public void ReloadConfig()
	{
		OnReloadConfig();
	}

	public void SaveConfig()
	{
		OnSaveConfig();
	}

	#endregion

	/// <summary>
	/// Empty by default, so reloading changes nothing unless a subclass overrides this.
	/// </summary>
	protected virtual void OnReloadConfig()
	{

	}
	protected virtual void OnSaveConfig()
	{
		// Passes the current Config object as it is; a null ExtensionConfig fails here.
		ExtensionConfig.SaveConfig(Config);
	}
}
