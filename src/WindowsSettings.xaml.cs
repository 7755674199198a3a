/*
 * Edits the application's default settings object. The window uses that object as its data context
 * once loaded. Apply saves the settings and closes, while cancel or a mouse click on the other
 * button closes without saving.
 */
using System.Windows;

namespace SCCMApplicationLoader
{
    /// <summary>
    /// Summary description for WindowsSettings.
    /// </summary>
    public partial class WindowsSettings : Window
    {
        public WindowsSettings()
        {
            InitializeComponent();
        }
        private void WindowSettings_Loaded(object sender, RoutedEventArgs e) { DataContext = Properties.Settings.Default; }
        private void SettingsApply_Click(object sender, RoutedEventArgs e)
        {
            // Save writes Settings.Default's current values, changed through the window or not.
            Properties.Settings.Default.Save();
            this.Close();
        }
        private void button1_Click(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.Close();
        }
        private void buttonSettingsCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
