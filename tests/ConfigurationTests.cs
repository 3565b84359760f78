/*
 * Exercises the configuration accessor against the real LicBConfig.xml path in the base directory,
 * writing that file before each case. It checks that the shipped file loads, and that a changed
 * warning switch survives a save and a fresh load. It also checks that unreadable content and a
 * failed write return false with a non-empty error instead of throwing.
 */
using System;
using System.IO;
using torneTec.SessionManagerGUI.LicBConfigManager;
using Xunit;

namespace torneTec.SessionManagerGUI.LicBNotify.Tests
{
    // The tests of one class run one after another, so they can share the configuration file.
    public class ConfigurationTests
    {
        /// <summary>
        /// WarningPeriod holds non-numeric text on purpose, to show that the accessor keeps the
        /// stored text unchanged.
        /// </summary>
        private const string Valid = "<LicBConfig><WarningDisabled>false</WarningDisabled><WarningPeriod>abc</WarningPeriod><NotificationText>Text</NotificationText></LicBConfig>";
        private static readonly string ConfigFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LicBConfig.xml");

        private static ILicBConfigurationAccessor WriteAndCreateAccessor(string content)
        {
            // Deleting first lets null content mean no file at all; the manager then builds an
            // accessor for that same base-directory path.
            File.Delete(ConfigFile);
            if (content != null)
            {
                File.WriteAllText(ConfigFile, content);
            }
            return new LicenseBorrowingConfigManager().CreateConfigAccessor();
        }

        [Fact]
        public void ShippedFileLoadsWithWarningEnabledFor14Days()
        {
            // The shipped configuration is copied into place so that its actual values are
            // checked.
            var acc = WriteAndCreateAccessor(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "shipped", "LicBConfig.xml")));

            string error;
            Assert.True(acc.Load(out error), error);
            Assert.False(acc.WarningDisabled);
            Assert.Equal("14", acc.WarningPeriod);
            Assert.Contains("return or renew", acc.NotificationText);
        }

        [Fact]
        public void DisabledWarningIsSavedAndLoadedAgain()
        {
            var acc = WriteAndCreateAccessor(Valid);
            string error;
            Assert.True(acc.Load(out error), error);

            acc.WarningDisabled = true;
            Assert.True(acc.Save(out error), error);

            // A new accessor shows that the values come back from the file and not from the
            // earlier instance.
            acc = new LicenseBorrowingConfigManager().CreateConfigAccessor();
            Assert.True(acc.Load(out error), error);
            Assert.True(acc.WarningDisabled);
            Assert.Equal("abc", acc.WarningPeriod);
            Assert.Equal("Text", acc.NotificationText);
        }

        [Theory]
        [InlineData(null)]
        [InlineData("not xml")]
        [InlineData("<LicBConfig><WarningDisabled>false</WarningDisabled><WarningPeriod>14</WarningPeriod></LicBConfig>")]
        [InlineData("<LicBConfig><WarningDisabled>maybe</WarningDisabled><WarningPeriod>14</WarningPeriod><NotificationText>Text</NotificationText></LicBConfig>")]
        public void UnreadableConfigurationFailsToLoadWithAReason(string content)
        {
            string error;
            // No file gives an IOException, "not xml" an XmlException, the third case lacks
            // NotificationText, and "maybe" is not a boolean; each must fail with a message.
            Assert.False(WriteAndCreateAccessor(content).Load(out error));
            Assert.False(string.IsNullOrEmpty(error));
        }

        [Fact]
        public void FailedSaveReturnsFalseWithAReason()
        {
            var acc = WriteAndCreateAccessor(Valid);
            string error;
            acc.Load(out error);
            File.Delete(ConfigFile);
            // A directory with the file's name makes the write fail, and Save is expected to
            // return false rather than throw.
            Directory.CreateDirectory(ConfigFile);
            try
            {
                acc.WarningDisabled = true;
                Assert.False(acc.Save(out error));
                Assert.False(string.IsNullOrEmpty(error));
            }
            finally
            {
                // Removing the directory lets later tests write the file again.
                Directory.Delete(ConfigFile);
            }
        }
    }
}
