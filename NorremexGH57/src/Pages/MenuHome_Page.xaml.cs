/*
 * Logs to the console when the home menu page has loaded, using the incoming log type.
 */
using System.Windows;
using System.Windows.Controls;

namespace Norremex.GH57.Pages
{
    /// <summary>
    /// Interaction logic for MenuHome_Page.xaml
    /// </summary>
    public partial class MenuHome_Page : Page
    {
        public MenuHome_Page()
        {
            InitializeComponent();
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            Log.ToConsole(LogMsgType.Incoming, "MenuHome_Page Loaded");
        }

    }
}
