/*
 * Code-behind for a setup page with Blade_Dir and Mount_Type list boxes set up through
 * Global.setSetupListBox. Their selection changes are sent through UpdateSetupData while
 * connected. When the configuration is locked, LockPanel is enabled only while connected. On load
 * it records page 4 and clears the in-use flag on all ten input and output indicators.
 */
using Norremex.GH57.Struct;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;


namespace Norremex.GH57.Pages
{
    /// <summary>
    /// Interaction logic for Setup_Page7.xaml
    /// </summary>
    public partial class Setup_Page7 : Page
    {

        public Setup_Page7()
        {
            this.InitializeComponent();

            Global.setSetupListBox(Blade_Dir);
            Global.setSetupListBox(Mount_Type);
            if (Global.Config.Locked)
            {
                Global.setBinding(this.LockPanel, IsEnabledProperty, Global.Config, "OnConnected", BindingMode.OneWay);
            }


        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            Log.ToConsole(LogMsgType.Incoming, "Setup_Page7 Loaded");
            Global.Informations.Page = 4;

            Input_AIL.IsInUse = false;
            Input_ELE.IsInUse = false;
            Input_PIT.IsInUse = false;
            Input_RUD.IsInUse = false;
            Input_THR.IsInUse = false;
            Output_Servo1.IsInUse = false;
            Output_Servo2.IsInUse = false;
            Output_Servo3.IsInUse = false;
            Output_RUD.IsInUse = false;
            Output_THR.IsInUse = false;
        }

        private void ListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ListBox listBox = (ListBox)sender;
            // Enum.Parse throws if the list box Name is not a Setup member.
            Setup setup = (Setup)Enum.Parse(typeof(Setup), listBox.Name);


            // request update setValue
            if ((Global.commProcess == null) || (!Global.Config.OnConnected)) return;

            // This uses the same gate as the servo-reverse page. The update is sent only when the
            // selected float equals the stored UIValue; otherwise the handler returns without
            // logging.
            if ((float)(listBox.SelectedValue) != Global.Informations.GetSetupDataProperty(setup).UIValue) return;

            // Log
            Log.ToConsole(LogMsgType.Outgoing, "ListBox_SelectionChanged " + listBox.Name + " : " + listBox.SelectedValue);

            Global.commProcess.UpdateSetupData(setup);
        }

    }
}
