/*
 * Code-behind for a menu page whose two list boxes select page numbers. Their selected values are
 * bound two-way to Main_PageNo and Param_PageNo on Global.Config, so picking an item writes the
 * number there, and a change there moves the selection.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;


namespace Norremex.GH57.Pages
{
    /// <summary>
    /// Interaction logic for MenuParam_Page.xaml
    /// </summary>
    public partial class MenuParam_Page : Page
    {
        public MenuParam_Page()
        {
            this.InitializeComponent();

            // set binding
            Global.setBinding(this.lbMainMenu, ListBox.SelectedValueProperty, Global.Config, "Main_PageNo", System.Windows.Data.BindingMode.TwoWay);
            Global.setBinding(this.lbParamMenu, ListBox.SelectedValueProperty, Global.Config, "Param_PageNo", System.Windows.Data.BindingMode.TwoWay);

        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            Log.ToConsole(LogMsgType.Incoming, "MenuParam_Page Loaded");
        }
    }
}
