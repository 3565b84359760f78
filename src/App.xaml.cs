/*
 * Decides at startup whether the license borrowing notification runs, and at exit whether to
 * remember the user's choice to hide it. Startup loads the configuration through an accessor kept
 * in a field. It passes the configuration's text and warning period to the shared
 * NotificationViewModel, and falls back to fixed factory values when loading or parsing fails. It
 * ends the application when the warning is disabled or no borrowed license needs a notice. Exit
 * writes WarningDisabled back only for a configuration that loaded correctly and whose user ticked
 * the checkbox.
 */
using torneTec.SessionManagerGUI.LicBConfigManager;
using torneTec.SessionManagerGUI.Logging;
using System;
using System.Windows;

namespace torneTec.SessionManagerGUI.LicBNotify
{
    public partial class App : Application
    {
        /// <summary>
        /// Set by Startup when the factory fallback is used, so Exit leaves the configuration
        /// untouched.
        /// </summary>
        private bool errorOccurred = false;
        private ILicBConfigurationAccessor acc;

        private void Application_Exit(object sender, ExitEventArgs e)
        {
            TraceLogger.LogInfo("Closing LicBNotify.");

            // All four conditions must hold, so a failed load, an already disabled warning, the
            // factory fallback or an unticked checkbox never rewrites the configuration.
            if (!errorOccurred && !acc.WarningDisabled && !NotificationViewModel.Instance.IsFactoryDefault && NotificationViewModel.Instance.DoNotDisplayWarning)
            {
                acc.WarningDisabled = true;
                string error;
                if (!acc.Save(out error))
                {
                    TraceLogger.LogInfo("LicBNotify: Failed to save LicB configuration during application exit for the following reason: " + error);
                }
                TraceLogger.LogInfo("LicBNotify: Warning set to disabled.");
            }
        }

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            TraceLogger.LogInfo("Starting LicBNotify.");

            this.acc = new LicenseBorrowingConfigManager().CreateConfigAccessor();

            var useFactoryDefault = false;

            string error;
            if (this.acc.Load(out error))
            {
                if (this.acc.WarningDisabled)
                {
                    TraceLogger.LogInfo("Closing LicBNotify. Warning is disabled.");
                    Current.Shutdown();
                }
                else
                {
                    TraceLogger.LogInfo("Starting LicBNotify. Warning is enabled.");
                    int warningPeriod;
                    // WarningPeriod is read as text, so "14" gives 14 days, while any text that
                    // int.TryParse rejects switches to the factory fallback below.
                    if (int.TryParse(this.acc.WarningPeriod, out warningPeriod))
                    {
                        NotificationViewModel.Instance.Initialize(this.acc.NotificationText, warningPeriod, this.acc.WarningDisabled, false);
                    }
                    else
                    {
                        useFactoryDefault = true;
                    }
                }
            }
            else
            {
                TraceLogger.LogInfo("LicBNotify: Failed loading configuration for the following reason: " + error);
                useFactoryDefault = true;
            }

            if (useFactoryDefault)
            {
                this.errorOccurred = true;
                // The fallback passes true for warningDisabled, so the checkbox starts ticked, but
                // IsFactoryDefault disables it and errorOccurred keeps Exit from saving it.
                NotificationViewModel.Instance.Initialize("Failed reading license borrowing configuration. Using factory default instead. The warning period is set to 14 days.", 14, true, true);
            }

            // Items is empty when no borrowed license is inside its warning period or expired, or
            // when the borrowing state could not be read.
            if (NotificationViewModel.Instance.NoNotification)
            {
                TraceLogger.LogInfo("Closing LicBNotify. No Notifications.");
                Current.Shutdown();
            }
        }

        private void Application_DispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            TraceLogger.LogExceptionAsError("LicBNotify. Exception occurred.", e.Exception);
        }
    }
}
