/*
 * Code-behind for a status page that shows FwVersion from Global.Informations. Its home button
 * sets the main page number to 0.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Norremex.Converters;

namespace Norremex.GH57.Pages
{
    public partial class State_Page : Page
    {
        public State_Page()
        {
            InitializeComponent();

            // Both bindings read FwVersion one-way. The content uses a converter with prefix "V",
            // and the tooltip uses the same prefix with 3 as a second argument.
            Global.setBinding(state, ContentControl.ContentProperty, Global.Informations, "FwVersion", BindingMode.OneWay, new ToVersionConverter("V"));
            Global.setBinding(state, Control.ToolTipProperty,Global.Informations,"FwVersion", BindingMode.OneWay, new ToVersionConverter("V",3));
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            Log.ToConsole(LogMsgType.Incoming, "State_Page Loaded");
        }

        private void HomeButton_Click(object sender, RoutedEventArgs e)
        {
            Global.Config.Main_PageNo = 0f;
        }

    }



}
