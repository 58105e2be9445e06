/*
 * Runs a time-clock dialog that first authenticates a cashier and then lets them punch in or out.
 * The constructor gets ISecurity from the ServiceProvider singleton and resets to the login view.
 * LoginCommand validates the cashier number and password, and ChangeToTimeClockView then loads
 * that cashier's time-clock entries, formats their elapsed times and remembers the first entry
 * without a TimeOut. PunchIn saves a new entry for the logged-in cashier. PunchOut closes the
 * remembered open entry and also saves a time card with the rounded hours. Both punch commands
 * raise transaction events and then close the dialog with a null result.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Commands;
using SelneRia.POS.Core.Shared.Contracts.Arguments;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Contracts.Views;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.Helpers;
using SelneRia.POS.Core.Shared.Services;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;

namespace SelneRia.POS.Views.Dialogs.ViewModels
{
  public class TimeClockViewModel : RHDialogViewModelBase
  {
    #region Declarations
    private ServiceProvider serviceProvider;
    private IConfiguration configuration;
    private ILoginDialogView _loginDialogView;
    private string _userName;
    private string _password = string.Empty;
    private string _newPassword;
    private bool _isShowTimeClockGrid;
    private bool _isChangePassword;
    private string _loginErrorMessage;
    private bool _hasLoginErrorMessage;
    private int _failedLoginCount;
    private string _confirmPassword;
    private bool _isLoggedIn;
    private bool _isNormalLogin;
    #endregion
    /// <summary>
    /// The constructor sets the login-view flags and then calls ChangeToNormalLoginView, which
    /// clears passwords and errors, empties the entry list and disables punch-out.
    /// </summary>
    public TimeClockViewModel()
    {
      IsNormalLogin = true;
      IsShowTimeClockGrid = false;
      serviceProvider = Core.Shared.Services.ServiceProvider.Instance;

      if (serviceProvider.IsRegistered(typeof(ISecurity)))
      {
        SecurityModel = (ISecurity)serviceProvider.GetService(typeof(ISecurity));
      }

      ChangeToNormalLoginView();
    }

    #region Properties

    public string UserName
    {
      get
      {
        return _userName;
      }
      set
      {
        // A null value is ignored, so the user name can be cleared only by setting it to an empty
        // string.
        if (value != null)
        {
          if (value != _userName)
          {
            _userName = value;
            NotifyPropertyChanged("UserName");
          }
        }
      }
    }

    public string Password
    {
      get
      {
        return _password;
      }
      set
      {
        _password = value;
        NotifyPropertyChanged("Password");
      }
    }

    public string ConfirmPassword
    {
      get
      {
        return _confirmPassword;
      }
      // NewPassword and ConfirmPassword raise a change notification even when the value is the
      // same.
      set
      {
        if (value != _confirmPassword)
        {
          _confirmPassword = value;
        }
        NotifyPropertyChanged("ConfirmPassword");
      }
    }

    public string NewPassword
    {
      get
      {
        return _newPassword;
      }
      set
      {
        if (value != _newPassword)
        {
          _newPassword = value;
        }
        NotifyPropertyChanged("NewPassword");
      }
    }

    public bool IsNormalLogin
    {
      get
      {
        return _isNormalLogin;
      }
      set
      {
        _isNormalLogin = value;
        NotifyPropertyChanged("IsNormalLogin");
      }
    }

    public bool IsShowTimeClockGrid
    {
      get
      {
        return _isShowTimeClockGrid;
      }
      set
      {
        _isShowTimeClockGrid = value;
        NotifyPropertyChanged("IsShowTimeClockGrid");
      }
    }

    public bool CanPunchOut
    {
      get
      {
        return _canPunchOut;
      }
      set
      {
        _canPunchOut = value;
        NotifyPropertyChanged("CanPunchOut");
      }
    }

    public string LoginErrorMessage
    {
      get { return _loginErrorMessage; }
      set
      {
        _loginErrorMessage = value;
        NotifyPropertyChanged("LoginErrorMessage");
      }
    }

    public bool HasLoginErrorMessage
    {
      get { return _hasLoginErrorMessage; }
      set
      {
        _hasLoginErrorMessage = value;
        NotifyPropertyChanged("HasLoginErrorMessage");
      }
    }

    public ObservableCollection<ITimeClock> TimeClockCollection
    {
      get
      {
        return _timeClockCollection;
      }
      set
      {
        _timeClockCollection = value;
        NotifyPropertyChanged("TimeClockCollection");
      }
    }

    public ITimeClock SelectedTimeClock
    {
      get
      {
        return _selectedTimeClock;
      }
      set
      {
        _selectedTimeClock = value;
        NotifyPropertyChanged("SelectedTimeClock");
      }
    }

    /// <summary>
    /// Stays null when ISecurity is not registered. Login and punch-out call it without checking,
    /// so they depend on that registration.
    /// </summary>
    public ISecurity SecurityModel { get; set; }

    #region PunchOut
    private RelayCommand punchOutCommand;
    public ICommand PunchOutCommand
    {
      get
      {
        if (punchOutCommand == null)
          punchOutCommand = new RelayCommand(OnPunchOut, CanExecutePunchOut);
        return punchOutCommand;
      }
    }

    /// <summary>
    /// Acts only when ChangeToTimeClockView found an open entry. It stamps TimeOut, saves the entry
    /// and raises the update event, and then builds a separate time card from the same times.
    /// </summary>
    public void OnPunchOut(object parameter)
    {
      if (_punchOutTimeClock != null)
      {
        _punchOutTimeClock.TimeOut = DateTime.Now;
        Transaction.TimeClock_Save(_punchOutTimeClock);
        Transaction.OnTimeClockEvent_Update_PunchIn(_punchOutTimeClock);
        //Insert Timecard Information
        var timeCard = Transaction.TimeCard_GetNew();
        timeCard.TimeOut = _punchOutTimeClock.TimeOut.Value;
        timeCard.TimeIn = _punchOutTimeClock.TimeIn;
        timeCard.CashierID = _punchOutTimeClock.CashierID;
        timeCard.StoreID = Transaction.Configuration.StoreID;
        timeCard.RegisterID = Transaction.Configuration.Register.ID;
        // Hours are rounded to two decimals, with midpoints rounded away from zero. For example,
        // 08:00 to 16:20 is 8.333… hours and is stored as 8.33.
        timeCard.Hours = Math.Round((timeCard.TimeOut - timeCard.TimeIn).TotalHours, 2, MidpointRounding.AwayFromZero);
        // The profile text depends on whether the logged-in Cashier has the Administrator
        // privilege.
        if (SecurityModel.Security_GetPermissionByUserPrivileges(UserPrivilegesEnum.Administrator, Cashier))
        {
          timeCard.CashierProfile = "Administator";
        }
        else
        {
          timeCard.CashierProfile = "Cashier";
        }

        Transaction.TimeCard_Save(timeCard);
        Transaction.OnTimeClockEvent_PunchOut(timeCard);

        Close(null);
      }
    }

    private bool CanExecutePunchOut(object parameter)
    {
      return true;
    }
    #endregion

    #region PunchIn
    private RelayCommand punchInCommand;
    public ICommand PunchInCommand
    {
      get
      {
        if (punchInCommand == null)
          punchInCommand = new RelayCommand(OnPunchIn, CanExecutePunchIn);
        return punchInCommand;
      }
    }
    /// <summary>
    /// Uses _cashier, which only a successful login sets, while CanExecutePunchIn always returns
    /// true. The new entry takes the current batch number and the store ID from the configuration.
    /// </summary>
    public void OnPunchIn(object parameter)
    {
      // insert time clock data.
      var timeClock = Transaction.TimeClock_GetNew();
      timeClock.TimeIn = DateTime.Now;
      timeClock.CashierID = _cashier.CashierId;
      timeClock.BatchNumber = Transaction.BatchCurrent.BatchNumber;
      timeClock.StoreID = Transaction.Configuration.StoreID;
      Transaction.TimeClock_Save(timeClock);
      Transaction.OnTimeClockEvent_PunchIn(timeClock);

      Close(null);
    }

    private bool CanExecutePunchIn(object parameter)
    {
      return true;
    }
    #endregion

    #region Login Click
    private RelayCommand loginCommand;
    public ICommand LoginCommand
    {
      get
      {
        if (loginCommand == null)
          loginCommand = new RelayCommand(OnLogin, CanExecuteLogin);
        return loginCommand;
      }
    }
    /// <summary>
    /// After validation succeeds, the cashier is looked up a second time by the same UserName
    /// before the view switches to the time-clock grid.
    /// </summary>
    public void OnLogin(object parameter)
    {
      if (ValidatePasswordOnOK(true))
      {
        var cashier = SecurityModel.Security_GetCashierByCashierNumber(UserName);
        ChangeToTimeClockView(cashier);
      }
    }

    private bool CanExecuteLogin(object parameter)
    {
      return !string.IsNullOrEmpty(UserName);
    }
    #endregion

    #region Cancel
    private RelayCommand cancelCommand;
    public ICommand CancelCommand
    {
      get
      {
        if (cancelCommand == null)
          cancelCommand = new RelayCommand(OnCancel, CanExecuteCancel);
        return cancelCommand;
      }
    }
    public void OnCancel(object parameter)
    {
      // Cancel closes with true, whereas both punch commands close with null.
      Close(true);
    }

    private bool CanExecuteCancel(object parameter)
    {
      return true;
    }
    #endregion
    private ObservableCollection<ITimeClock> _timeClockCollection;
    private ITimeClock _selectedTimeClock;
    private bool _canPunchOut;
    /// <summary>
    /// The open entry found at login; OnPunchOut closes this entry.
    /// </summary>
    private ITimeClock _punchOutTimeClock;
    private ICashier _cashier;
    #endregion

    private void ChangeToNormalLoginView()
    {
      ClearPasswordError();
      ClearPassword();
      IsShowTimeClockGrid = false;
      IsNormalLogin = true;
      TimeClockCollection = new ObservableCollection<ITimeClock>();
      SelectedTimeClock = null;
      CanPunchOut = false;
    }

    /// <summary>
    /// Switches to the grid view and loads the cashier's entries. If the collection is null or
    /// empty, _punchOutTimeClock and CanPunchOut are left unchanged.
    /// </summary>
    private void ChangeToTimeClockView(ICashier cashier)
    {
      Cashier = cashier;
      ClearPasswordError();
      ClearPassword();
      IsShowTimeClockGrid = true;
      IsNormalLogin = false;
      TimeClockCollection = Transaction.TimeClock_GetCollectionByCashierID(cashier.CashierId);
      if (TimeClockCollection != null && TimeClockCollection.Any())
      {
        foreach (var item in TimeClockCollection)
        {
          if (item.TimeOut.HasValue)
          {
            // TimeSpan.Hours and Minutes are the hour and minute components, so whole days are
            // dropped. For example, 26h 10m shows "02:10". A zero minutes component is shown as 1,
            // so 2h 0m 30s shows "02:01".
            var timeElapsed = item.TimeOut.Value - item.TimeIn;
            var mins = timeElapsed.Minutes == 0 ? 1 : timeElapsed.Minutes;
            item.TimeElapsed = string.Format("{0:D2}:{1:D2}", timeElapsed.Hours, mins);
          }
          else
          {
            item.TimeElapsed = string.Empty;
          }
        }

        // The open entry is picked from the collection in the order the repository returned it,
        // before the sort below.
        _punchOutTimeClock = TimeClockCollection.FirstOrDefault(x => !x.TimeOut.HasValue);
        if (_punchOutTimeClock != null)
        {
          CanPunchOut = true;
        }
        // Replaces the collection with a new one ordered by TimeIn, newest first.
        TimeClockCollection = new ObservableCollection<ITimeClock>(TimeClockCollection.OrderByDescending(x => x.TimeIn));
      }
    }

    public ICashier Cashier
    {
      get
      {
        return _cashier;
      }
      set
      {
        _cashier = value;
        NotifyPropertyChanged("Cashier");
      }
    }

    /// <summary>
    /// Fails with the incorrect-password message if no cashier matches UserName. If the cashier has
    /// no external record, one is created from the cashier's stored password, and any message it
    /// returns is ignored. A null or false result from Security_ValidatePassword also fails.
    /// </summary>
    private bool ValidatePassword()
    {
      var cashier = SecurityModel.Security_GetCashierByCashierNumber(UserName);
      if (cashier == null)
      {
        ShowErrorMessage(Core.Shared.SharedConstants.SECURITY_ACTION_PASSWORDINCORRECT_MESSAGE);
        return false;
      }

      if (!SecurityModel.Security_CheckIfExistsCashierExternalByCashierID(cashier.ID))
      {
        string messageError = string.Empty;
        SecurityModel.Cashier_CreateNewCashierExt(UserName, cashier.Password, out messageError);
      }

      bool? result = SecurityModel.Security_ValidatePassword(UserName, Password, false);
      if (!result.HasValue || !result.Value)
      {
        ShowErrorMessage(Core.Shared.SharedConstants.SECURITY_ACTION_PASSWORDINCORRECT_MESSAGE);
        return false;
      }

      ClearPasswordError();
      return true;
    }

    public void ClearPassword()
    {
      Password = string.Empty;
      NewPassword = string.Empty;
      ConfirmPassword = string.Empty;
    }

    private void ShowErrorMessage(string msg)
    {
      LoginErrorMessage = msg;
      HasLoginErrorMessage = true;
    }

    private void ClearPasswordError()
    {
      LoginErrorMessage = "";
      HasLoginErrorMessage = false;
    }

    /// <summary>
    /// On failure this sets the same incorrect-password message that ValidatePassword already set.
    /// </summary>
    private bool ValidatePasswordOnOK(bool close)
    {
      if (ValidatePassword())
      {
        return true;
      }
      else
      {
        ShowErrorMessage(Core.Shared.SharedConstants.SECURITY_ACTION_PASSWORDINCORRECT_MESSAGE);
        return false;
      }
    }
  }
}
