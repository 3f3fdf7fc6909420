/*
 * Code-behind for a setup page whose only load behavior is logging and setting
 * Global.Informations.Page to 0, the property Setup_Page4 sets to 9.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;

namespace Norremex.GH57.Pages
{
    public partial class Setup_Page9 : Page
    {
        public Setup_Page9()
        {
            InitializeComponent();
        }
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            Log.ToConsole(LogMsgType.Incoming, "Setup_Page9 Loaded");
            Global.Informations.Page = 0;
        }
    }
}
