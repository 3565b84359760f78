using System;
using System.IO;

namespace torneTec.SessionManagerGUI.LicBConfigManager
{
    public class LicenseBorrowingConfigManager
    {
        private const string ConfigFileName = "LicBConfig.xml";

        /// <summary>
        /// The accessor reads and writes the configuration file in the program's base directory.
        /// </summary>
        public ILicBConfigurationAccessor CreateConfigAccessor()
        {
            return new LicBConfigurationAccessor(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigFileName));
        }
    }
}
