/*
 * Starts the WPF shell and keeps the session user's settings stored. At startup it sets up log4net
 * and builds a Unity container with the shared services. It creates the main window and its view
 * model, registers each feature module, and then either stops a second instance or shows the
 * window through the window service. After login, it listens to the session user in
 * SecurityUserCache. Changes to display options, client, year, menu and language are written back
 * as user settings, and a client or year change reloads the client's settings, including the
 * farm-data locks. Changes to the client's cost unit, VAT method and VAT rounding are saved as
 * client settings, and the user alarm scheduler is stopped on exit.
 */
using ELNOVAN.Common;
using ELNOVAN.Common.Enums;
using ELNOVAN.Common.Extensions;
using ELNOVAN.Common.Helper;
using ELNOVAN.Common.Localization;
using ELNOVAN.Common.Management;
using ELNOVAN.Common.ServiceInterface;
using ELNOVAN.CP.Management;
using ELNOVAN.UI.Banking;
using ELNOVAN.UI.Betriebsdaten;
using ELNOVAN.UI.Cashbook;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.Extensions;
using ELNOVAN.UI.Common.Interfaces;
using ELNOVAN.UI.Common.ViewModels;
using ELNOVAN.UI.Controlling;
using ELNOVAN.UI.Management;
using ELNOVAN.UI.Shell.Dialogs;
using ELNOVAN.UI.Shell.UserAlarms;
using ELNOVAN.UI.Taltanor;
using log4net;
using Quartz;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;

namespace ELNOVAN.UI.Shell
{
	/// <summary>
	/// Interaction logic for App.xaml
	/// </summary>
	public partial class App : Application
	{
		/// <summary>
		/// Detects another running instance through a named mutex in the Local\ namespace, so the
		/// check covers the current session.
		/// </summary>
		public class RunningCheck
		{
			/// <summary>
			/// Held in a static field so the instance that owns the mutex keeps it referenced while
			/// the process runs.
			/// </summary>
			static Mutex appMutex;
			static string mutexName = "{0EAB9C49-1D0C-4CDD-B088-52042E803503}";

			/// <summary>
			/// WaitOne with a zero timeout tries to take ownership without blocking: success means
			/// no other instance holds the mutex (returns false), failure means one does (returns
			/// true).
			/// </summary>
			public static bool AppIsRunnung()
			{
				appMutex = new Mutex(false, @"Local\" + mutexName);
				//Check Mutex
				if (appMutex.WaitOne(0, true))
				{
					// no other instances....
					return false;
				}
				else return true;	//Already Running
			}
		}

		private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		private IScheduler scheduler;

		/// <summary>
		/// The base handler runs first, then log4net is configured before any service is created.
		/// </summary>
		protected override async void OnStartup(StartupEventArgs e)
		{
			base.OnStartup(e);
			log4net.Config.XmlConfigurator.Configure();

			MainWindow win = new MainWindow();
			UnityContainer cont = new UnityContainer();		

			// Registered as a plain type, so each resolve yields a new Accounting, unlike the
			// singletons below.
			cont.RegisterType<IAccounting, ELNOVAN.CP.Accounting.Accounting>();

			cont.RegisterSingleton<IWindowService, WindowService>();
			cont.RegisterSingleton<IManagement, ELNOVAN.CP.Management.Management>();
			// One busy state for the shell and the modules that resolve it.
			cont.RegisterSingleton<IBusyContentViewModel, BusyContentViewModel>();

			// Resolving the view model here lets Unity inject the singletons just registered into
			// it.
			win.DataContext = cont.Resolve<ELNOVAN.UI.Shell.ViewModels.MainWindowViewModel>();

			// Each module joins the module list that MainWindowViewModel builds after login.
			ManagementModule.RegisterModule(cont);
			BetriebsdatenModule.RegisterModule(cont);
			CashbookModule.RegisterModule(cont);
			BankingModule.RegisterModule(cont);
			ControllingModule.RegisterModule(cont);
			TaltanorModule.RegisterModule(cont);

			var vm = win.DataContext as ELNOVAN.UI.Shell.ViewModels.MainWindowViewModel;

			// The login sets the session user; the handlers below follow its changes from then on.
			SecurityUserCache.CurrentUserChanged += OnCurrentUserChange;

			// The handler only logs; it does not keep the process from terminating.
			AppDomain.CurrentDomain.UnhandledException += UnhandledExceptionHandler;
			// A second instance shows a message and shuts down without showing the main window or
			// login.
			if (RunningCheck.AppIsRunnung())
			{
				MessageBox.Show(ELNOVAN.UI.Common.Resources.StringResources.ApplicationIsAlreadyRunning);
				Shutdown();
			}
			else
			{
				// A false result from the window service's dialog ends the application.
				if (!cont.Resolve<IWindowService>().ShowDialog(win, vm))
				{
					Shutdown();
				}
			}

		}

		/// <summary>
		/// The await lets the user alarm scheduler stop before the base exit handler runs.
		/// </summary>
		protected override async void OnExit(ExitEventArgs e)
		{
			await UserAlarmsRepository.StopSchedulerAsync();
			base.OnExit(e);
		}

		/// <summary>
		/// Runs when the login sets the session user, before it sets the user's client and year, so
		/// those changes already reach the handlers attached here.
		/// </summary>
		private void OnCurrentUserChange(object sender, System.EventArgs e)
		{
			// When the session user is cleared, nothing is attached and the culture is left as it
			// was.
			if (SecurityUserCache.Current != null)
			{
				SecurityUserCache.Current.PropertyChanging += OnSecurityUserPropertyChanging;
				SecurityUserCache.Current.PropertyChanged += OnSecurityUserPropertyChanged;
				LanguageHelper.SetCulture(SecurityUserCache.Current.Language);

				// IManagement is obtained from a new ManagementModule rather than the container;
				// if it does not yield one, the last menu is not restored.
				var manService = new ManagementModule();
				if (manService.GetService(typeof(IManagement)) is IManagement managementService)
				{
					// Read before the login closes its dialog, so the shell finds the last module.
					var userSettings = managementService.GetUserSettings(SecurityUserCache.Current.UserID);
					SecurityUserCache.Current.CurrentMenuString = userSettings.GetUserSetting<string>(UserSettingStrings.CurrentMenu);
				}
			}
		}

		/// <summary>
		/// Runs before the client changes and detaches from the outgoing client, so its later
		/// property changes no longer save settings; the new client is attached in the
		/// PropertyChanged handler.
		/// </summary>
		private void OnSecurityUserPropertyChanging(object sender, PropertyChangingEventArgs e)
		{
			if (e.PropertyName == BindableBase.GetPropertyName(() => SecurityUserCache.Current.CurrentMandant) && SecurityUserCache.Current.CurrentMandant != null)
			{
				SecurityUserCache.Current.CurrentMandant.PropertyChanged -= OnCurrentMandantPropertyChanged;
			}
		}

		/// <summary>
		/// Each branch matches one property name, built from an expression by GetPropertyName, and
		/// writes that property's value back as a user setting.
		/// </summary>
		private async void OnSecurityUserPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == BindableBase.GetPropertyName(() => SecurityUserCache.Current.ShowAccountKind))
				SaveUserSetting(UserSettingStrings.ShowAccountKind, SecurityUserCache.Current.ShowAccountKind.ToString());

			if (e.PropertyName == BindableBase.GetPropertyName(() => SecurityUserCache.Current.ShowSimpleBookingTemplates))
				SaveUserSetting(UserSettingStrings.ShowSimpleBookingTemplates, SecurityUserCache.Current.ShowSimpleBookingTemplates.ToString());

			if (e.PropertyName == BindableBase.GetPropertyName(() => SecurityUserCache.Current.AutoUpdateBelegNummer))
				SaveUserSetting(UserSettingStrings.AutoUpdateBelegNummer, SecurityUserCache.Current.AutoUpdateBelegNummer.ToString());

			// On a client switch, the new client is attached, its ID and the current year are
			// saved, and the client's settings are reloaded. For example, switching to MandantID 7
			// stores "7" under the CurrentMandant key.
			if (e.PropertyName == BindableBase.GetPropertyName(() => SecurityUserCache.Current.CurrentMandant) && SecurityUserCache.Current.CurrentMandant != null)
			{
				SecurityUserCache.Current.CurrentMandant.PropertyChanged += OnCurrentMandantPropertyChanged;
				SaveUserSetting(UserSettingStrings.CurrentMandant, SecurityUserCache.Current.CurrentMandant.MandantID.ToString());
				SaveUserSetting(UserSettingStrings.CurrentYear, SecurityUserCache.Current.CurrentYear.ToString());
				await LoadMandantSettingsAsync();
			}

			// A year change keeps the client but saves the year and reloads the settings, because
			// client settings are read per year.
			if (e.PropertyName == BindableBase.GetPropertyName(() => SecurityUserCache.Current.CurrentYear) && SecurityUserCache.Current != null)
			{
				SaveUserSetting(UserSettingStrings.CurrentYear, SecurityUserCache.Current.CurrentYear.ToString());
				await LoadMandantSettingsAsync();
			}

			if (e.PropertyName == BindableBase.GetPropertyName(() => SecurityUserCache.Current.CurrentMenuString))
				SaveUserSetting(UserSettingStrings.CurrentMenu, SecurityUserCache.Current.CurrentMenuString);

			// The language only sets the culture here; it is not saved as a user setting.
			if (e.PropertyName == BindableBase.GetPropertyName(() => SecurityUserCache.Current.Language))
			{
				LanguageHelper.SetCulture(SecurityUserCache.Current.Language);
			}
		}

		/// <summary>
		/// Writes changed client properties back as client settings, awaiting each save.
		/// </summary>
		private async void OnCurrentMandantPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == BindableBase.GetPropertyName(() => SecurityUserCache.Current.CurrentMandant.ShowCostUnit))
			{
				await SaveMandantSettingAsync(MandantSettingStrings.ShowCostUnit, SecurityUserCache.Current.CurrentMandant.ShowCostUnit.ToString());
			}
			if (e.PropertyName == BindableBase.GetPropertyName(() => SecurityUserCache.Current.CurrentMandant.VatMethod))
			{
				await SaveMandantSettingAsync(MandantSettingStrings.VatMethod, SecurityUserCache.Current.CurrentMandant.VatMethod.ToString());
				// Listeners of the VAT-code display are notified after the VAT method is saved.
				SecurityUserCache.Current.CurrentMandant.RaiseShowVatCodeChanged();
			}
			// Only rounding values above zero are saved; zero or negative values are not stored.
			if (e.PropertyName == BindableBase.GetPropertyName(() => SecurityUserCache.Current.CurrentMandant.VatRounding) && SecurityUserCache.Current.CurrentMandant.VatRounding > 0)
			{
				await SaveMandantSettingAsync(MandantSettingStrings.VatRounding, SecurityUserCache.Current.CurrentMandant.VatRounding.ToString());
			}
		}

		/// <summary>
		/// Runs the save on a BackgroundWorker and returns at once. SecurityUserCache.Current is
		/// read when the worker runs, not when this method is called. No completion handler is
		/// attached, so the caller does not learn the outcome.
		/// </summary>
		private void SaveUserSetting(string key, string value)
		{
			BackgroundWorker worker = new BackgroundWorker();
			worker.DoWork += new DoWorkEventHandler((s, e) =>
			{
				ELNOVAN.CP.Management.Management management = new ELNOVAN.CP.Management.Management();
				var setting = new System.Collections.Generic.List<UserSetting>();
				setting.Add(new UserSetting { Key = key, Value = value, UserID = SecurityUserCache.Current.UserID });
				management.SaveUserSettings(setting, SecurityUserCache.Current);
			});
			worker.RunWorkerAsync();
		}

		/// <summary>
		/// Saves one client setting with a new Management instance. The session user is passed
		/// along in place of a user ID on the setting.
		/// </summary>
		private async Task SaveMandantSettingAsync(string key, string value)
		{
			ELNOVAN.CP.Management.Management management = new ELNOVAN.CP.Management.Management();
			var setting = new System.Collections.Generic.List<MandantSetting>();
			setting.Add(new MandantSetting { Key = key, Value = value });
			await management.SaveMandantSettingsAsync(setting, SecurityUserCache.Current);
		}

		/// <summary>
		/// Does nothing without a session user and client. The settings list for the current year
		/// is fetched on the thread pool.
		/// </summary>
		private async Task LoadMandantSettingsAsync()
		{
			if (SecurityUserCache.Current != null && SecurityUserCache.Current.CurrentMandant != null)
			{
				ELNOVAN.CP.Management.Management management = new ELNOVAN.CP.Management.Management();
				var list = await Task.Run(() => management.GetMandantSettings(SecurityUserCache.Current, SecurityUserCache.Current.CurrentYear));

				// With no list, the current-year values stay as they were, but the previous-year
				// lock below is still read.
				if (list != null)
				{
					SecurityUserCache.Current.CurrentMandant.ShowCostUnit = list.GetMandantSetting<bool>(ELNOVAN.Common.Localization.MandantSettingStrings.ShowCostUnit);
					SecurityUserCache.Current.CurrentMandant.VatMethod = list.GetMandantSettingAsEnum<VatMethod>(ELNOVAN.Common.Localization.MandantSettingStrings.VatMethod);
					SecurityUserCache.Current.CurrentMandant.VatRounding = list.GetMandantSetting<decimal>(ELNOVAN.Common.Localization.MandantSettingStrings.VatRounding);
					SecurityUserCache.Current.CurrentMandant.Sprache = list.GetMandantSetting<string>(ELNOVAN.Common.Localization.MandantSettingStrings.Sprache);

					// locked state of betriebsdaten
					if (SecurityUserCache.Current.CheckAccess(ELNOVAN.Common.Role.FarmdataTwin))
					{
						SecurityUserCache.Current.FarmdataLocked = list.GetBoolValue(ELNOVAN.Common.Localization.MandantSettingStrings.ClientUserLocked);
					}
					else
					{
						SecurityUserCache.Current.FarmdataLocked = list.GetBoolValue(ELNOVAN.Common.Localization.MandantSettingStrings.ProfiUserLocked);
					}
				}

				if (SecurityUserCache.Current.CheckAccess(ELNOVAN.Common.Role.FarmdataTwin))  // Twin
				{
					// Reads the same lock key for the year before, so year N reads year N-1's
					// setting.
					var mandantSetting = await management.GetMandantSettingAsync(SecurityUserCache.Current, ELNOVAN.Common.Localization.MandantSettingStrings.ClientUserLocked, SecurityUserCache.Current.CurrentYear - 1);
					// The flag changes only when a value exists and parses as a boolean; otherwise
					// it keeps its earlier value.
					if (mandantSetting?.Value != null && Boolean.TryParse(mandantSetting.Value, out bool result))
					{
						SecurityUserCache.Current.FarmdataLockedPreviousYear = result;
					}
				}
				else  // Profi
				{
					var mandantSetting = await management.GetMandantSettingAsync(SecurityUserCache.Current, ELNOVAN.Common.Localization.MandantSettingStrings.ProfiUserLocked, SecurityUserCache.Current.CurrentYear - 1);
					if (mandantSetting?.Value != null && Boolean.TryParse(mandantSetting.Value, out bool result))
					{
						SecurityUserCache.Current.FarmdataLockedPreviousYear = result;
					}
				}
			}
		}

		/// <summary>
		/// Logs the outer exception's message, stack trace and termination flag, then walks the
		/// InnerException chain, logging each level.
		/// </summary>
		private static void UnhandledExceptionHandler(object sender, UnhandledExceptionEventArgs args)
		{
			System.Exception e = (System.Exception)args.ExceptionObject;
			Log.Fatal(string.Format("Unhandled Exception occured. Message: {0}, StackTrace: {1}, IsTerminating: {2}", e.Message, e.StackTrace, args.IsTerminating));

			while (e.InnerException != null)
			{
				e = e.InnerException;
				Log.Fatal("Inner Exception: Message: " + e.Message + ", StackTrace: " + e.StackTrace);
			}
		}
	}
}
