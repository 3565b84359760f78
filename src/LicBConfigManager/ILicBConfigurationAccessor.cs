/*
 * Contract for loading, editing and saving the licence-borrowing warning settings, with failures
 * reported through a returned flag and error text.
 */
namespace torneTec.SessionManagerGUI.LicBConfigManager
{
    public interface ILicBConfigurationAccessor
    {
        bool WarningDisabled { get; set; }

        string WarningPeriod { get; }

        string NotificationText { get; }

        bool Load(out string error);

        bool Save(out string error);
    }
}
