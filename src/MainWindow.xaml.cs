/*
 * Shows the notification window bound to the shared NotificationViewModel, and closes it when OK
 * is pressed.
 */
using torneTec.SessionManagerGUI.LicBNotify.Properties;
using System.Windows;

namespace torneTec.SessionManagerGUI.LicBNotify
{
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            // Assigned before InitializeComponent, so the property already holds the shared
            // instance while the markup is loaded.
            this.ViewModel = NotificationViewModel.Instance;
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.Title = Properties.Resources.WindowCaption;

            // IsFactoryDefault is set by Initialize during startup, so this error box appears only
            // after the factory fallback was used.
            if (NotificationViewModel.Instance.IsFactoryDefault)
            {
                MessageBox.Show("The license borrowing configuration could not be read. Using factory defaults.\nPlease contact torneTec support.", Properties.Resources.WindowCaption, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        public NotificationViewModel ViewModel { get; private set; }

        private void buttonOK_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
