/*
 * Menu page that binds its main and setup list selections two-way to the Config page numbers, so
 * choosing an item changes the page and setting a page number elsewhere updates the selection.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;


namespace Norremex.GH57.Pages {
    public partial class MenuSetup_Page : Page {
        
        public MenuSetup_Page() {
            InitializeComponent();
            Global.setBinding( lbMainMenu, ListBox.SelectedValueProperty, Global.Config, "Main_PageNo", BindingMode.TwoWay );
            Global.setBinding( lbSetupMenu, ListBox.SelectedValueProperty, Global.Config, "Setup_PageNo", BindingMode.TwoWay );
        }
        
        private void Page_Loaded( object sender, RoutedEventArgs e ) {
            Log.ToConsole( LogMsgType.Incoming, "MenuSetup_Page Loaded" );
        }
    }
}
