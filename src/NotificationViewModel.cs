/*
 * Holds the state the notification window shows through one shared instance, created on first
 * access. That instance carries the warning text, the period, the checkbox state and the list of
 * borrowed licenses that need a notice. Initialize fills it at startup from the configuration
 * values and the local borrowing state, keeping only items that are inside the warning period or
 * already expired. Property setters raise PropertyChanged only when the value actually changes,
 * and App reads DoNotDisplayWarning, IsFactoryDefault and NoNotification to decide on shutdown and
 * saving.
 */
using torneTec.SessionManagerGUI.LicBNotify.Properties;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;

namespace torneTec.SessionManagerGUI.LicBNotify
{
    public class NotificationViewModel : INotifyPropertyChanged
    {
        private static NotificationViewModel theInstance;

        private string warning;
        private string warningPeriod;
        private bool doNotDisplayWarning;
        private bool enableModificationOfPreferences;
        private ObservableCollection<NotificationItem> items = new ObservableCollection<NotificationItem>();
        private bool warningDisabled;

        private NotificationViewModel()
        {
        }

        public static NotificationViewModel Instance
        {
            get
            {
                // Created lazily on first access, and the private constructor makes this the only
                // way to get an instance.
                if (theInstance == null)
                {
                    theInstance = new NotificationViewModel();
                }
                return theInstance;
            }
        }

        public ObservableCollection<NotificationItem> Items
        {
            get { return items; }
            set { items = value; }
        }

        public void Initialize(string warning, int warningPeriod, bool warningDisabled, bool isFactoryDefault)
        {
            this.Warning = warning;
            // Stored as text for display, while the integer argument is the value NotificationItem
            // compares against.
            this.WarningPeriod = warningPeriod.ToString();
            this.warningDisabled = warningDisabled;
            // The warningDisabled argument seeds the checkbox; true ticks "Do not display this
            // warning again".
            this.DoNotDisplayWarning  = warningDisabled;
            this.IsFactoryDefault = isFactoryDefault;
            this.EnableModificationOfPreferences = !isFactoryDefault;

            List<LocalBorrowInfo> infos;
            if (LicBServer.GetLocalBorrowingInfo(out infos))
            {
                // One timestamp is taken for the whole loop, so every item is measured against the
                // same instant.
                DateTime timeStampNow = DateTime.Now;

                foreach (var info in infos)
                {
                    var item = new NotificationItem(info, warningPeriod, timeStampNow);
                    if (item.IsNotificationIndicated)
                    {
                        // Entries are added to the existing collection without clearing it first.
                        this.items.Add(item);
                    }
                }
            }
            else
            {
                // Items stays empty on this path, so App's NoNotification check ends the
                // application after this box is dismissed.
                MessageBox.Show("Internal error. The local license borrowing state could not be determined. Please contact torneTec support.", Resources.WindowCaption, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        public string Warning
        {
            get { return this.warning; }
            set
            {
                if (value != this.warning)
                {
                    warning = value;
                    OnPropertyChanged("Warning");
                }
            }
        }

        public string WarningPeriod
        {
            get { return this.warningPeriod; }
            set
            {
                if (value != this.warningPeriod)
                {
                    this.warningPeriod = value;
                    OnPropertyChanged("WarningPeriod");
                }
            }
        }

        public bool DoNotDisplayWarning
        {
            get { return doNotDisplayWarning; }
            set
            {
                if (value != doNotDisplayWarning)
                {
                    doNotDisplayWarning = value;
                    OnPropertyChanged("DoNotDisplayWarning");
                }
            }
        }

        public bool EnableModificationOfPreferences
        {
            get { return this.enableModificationOfPreferences; }
            set
            {
                if (value != this.enableModificationOfPreferences)
                {
                    enableModificationOfPreferences = value;
                    OnPropertyChanged("EnableModificationOfPreferences");
                }
            }
        }

        /// <summary>
        /// Set in Initialize and read by App and MainWindow, and unlike the properties above it
        /// raises no change notification.
        /// </summary>
        public bool IsFactoryDefault { get; set; }

        #region property change notification members

        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Copying the handler into a local first means a subscriber removed between the null
            // check and the call cannot cause a null reference.
            PropertyChangedEventHandler eventHandler = PropertyChanged;
            if (eventHandler != null)
            {
                eventHandler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion property change notification members

        public bool NoNotification
        {
            get
            {
                // True both when no license qualifies and when the borrowing state could not be
                // read.
                return Items.Count == 0;
            }
        }
    }
}
