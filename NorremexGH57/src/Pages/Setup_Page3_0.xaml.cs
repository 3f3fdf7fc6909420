/*
 * Code-behind for a setup page with three list boxes whose names are Setup enum members. A
 * selection change is sent to the device through UpdateSetupData, but only while connected and
 * when the value matches the stored one.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Norremex.GH57.Struct;

namespace Norremex.GH57.Pages
{
    public partial class Setup_Page3_0 : Page
    {
        public Setup_Page3_0()
        {
            InitializeComponent();
            Global.setSetupListBox(Servo_Rev_Ale);
            Global.setSetupListBox(Servo_Rev_Ele);
            Global.setSetupListBox(Servo_Rev_Pit);
            
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            Log.ToConsole(LogMsgType.Incoming, "Setup_Page3_0 Loaded");

        }

        private void ListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var lb = (ListBox)sender;
            // Each ListBox name must parse as a Setup member, or Enum.Parse throws.
            var setupItem = (Setup)Enum.Parse(typeof(Setup), lb.Name);

            if (Global.commProcess == null || !Global.Config.OnConnected)
                return;

            // Continues only when the selected value equals the stored UIValue. SelectedValue must
            // be a boxed float, or the cast throws.
            if ((float)lb.SelectedValue != Global.Informations.GetSetupDataProperty(setupItem).UIValue)
                return;

            Log.ToConsole(LogMsgType.Outgoing, "ListBox_SelectionChanged " + lb.Name + " : " + lb.SelectedValue);
            Global.commProcess.UpdateSetupData(setupItem);
        }
    }
}
