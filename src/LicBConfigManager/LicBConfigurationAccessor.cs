/*
 * Reads and writes a three-value XML configuration held in one file whose path is fixed at
 * construction: the warning switch, the warning period and the notification text. Load reads the
 * root's child elements and changes the properties only when all three are present and the switch
 * parses as a boolean. Save builds a new LicBConfig document from the current property values and
 * overwrites the file. For file and XML errors, both methods return false with the exception
 * message instead of throwing.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Linq;

namespace torneTec.SessionManagerGUI.LicBConfigManager
{
    class LicBConfigurationAccessor : ILicBConfigurationAccessor
    {
        private readonly string fileName;

        public LicBConfigurationAccessor(string fileName)
        {
            this.fileName = fileName;
        }

        public bool WarningDisabled { get; set; }

        /// <summary>
        /// Kept as the stored text; App decides what to do when it is not a number.
        /// </summary>
        public string WarningPeriod { get; private set; }

        public string NotificationText { get; private set; }

        public bool Load(out string error)
        {
            error = null;

            XElement root;
            try
            {
                root = XDocument.Load(this.fileName).Root;
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is XmlException)
            {
                error = ex.Message;
                return false;
            }

            // Casting an XElement to string gives null when the element is absent, which the check
            // below relies on.
            var warningDisabled = (string)root.Element("WarningDisabled");
            var warningPeriod = (string)root.Element("WarningPeriod");
            var notificationText = (string)root.Element("NotificationText");
            if (warningDisabled == null || warningPeriod == null || notificationText == null)
            {
                error = "A value is missing in " + this.fileName + ".";
                return false;
            }

            bool disabled;
            // bool.TryParse accepts only "true" or "false" in any letter case, so a value such as
            // "maybe" fails here.
            if (!bool.TryParse(warningDisabled, out disabled))
            {
                error = "WarningDisabled is neither true nor false in " + this.fileName + ".";
                return false;
            }

            // The properties are assigned only after every check has passed, so a failed Load
            // leaves the earlier values in place.
            this.WarningDisabled = disabled;
            this.WarningPeriod = warningPeriod;
            this.NotificationText = notificationText;
            return true;
        }

        public bool Save(out string error)
        {
            error = null;

            try
            {
                // LINQ to XML writes the bool as "true" or "false", which bool.TryParse in Load
                // reads back.
                new XDocument(new XElement("LicBConfig",
                    new XElement("WarningDisabled", this.WarningDisabled),
                    new XElement("WarningPeriod", this.WarningPeriod),
                    new XElement("NotificationText", this.NotificationText))).Save(this.fileName);
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                error = ex.Message;
                return false;
            }

            return true;
        }
    }
}
