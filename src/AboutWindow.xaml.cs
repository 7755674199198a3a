/*
 * Builds the About window from its XAML, which creates labelVersion, then sets that label to
 * "Version " and the executing assembly's version.
 */
using System.Reflection;
using System.Windows;

namespace SCCMApplicationLoader
{
    /// <summary>
    /// Interaction logic for AboutWindow.xaml
    /// </summary>
    public partial class AboutWindow : Window
    {
        public AboutWindow()
        {
            InitializeComponent();
            labelVersion.Content = "Version " + Assembly.GetExecutingAssembly().GetName().Version;
        }
    }
}
