/*
 * Code-behind for a WPF setup page with three list boxes whose names match members of the Setup
 * enum. The constructor registers each list box through Global.setSetupListBox. A selection change
 * sends that setting to the device through commProcess.UpdateSetupData, but only when connected
 * and when the selected value equals the stored UIValue.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Norremex.GH57.Pages
{
    public partial class Setup_Page3_4 : Page
    {
        public Setup_Page3_4()
        {
            InitializeComponent();
            Global.setSetupListBox(Servo_Rev_Ale);
            Global.setSetupListBox(Servo_Rev_Ele);
            Global.setSetupListBox(Servo_Rev_Pit);
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            Log.ToConsole(LogMsgType.Incoming, "Setup_Page3_4 Loaded");
        }

        private void ListBox_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            ListBox listBox = (ListBox)sender;
            // The control's Name must match a Setup member exactly, or Enum.Parse throws; this
            // parse runs before the connection check, so a mismatch throws even when offline.
            Norremex.GH57.Struct.Setup setup = (Norremex.GH57.Struct.Setup)Enum.Parse(typeof(Norremex.GH57.Struct.Setup), listBox.Name);

            if (Global.commProcess == null || (!Global.Config.OnConnected)) { return; }
            // when one item in a listbox have been selected, the other listboxs will send data to MC according to data from MC.
            if ((float)listBox.SelectedValue != Global.Informations.GetSetupDataProperty(setup).UIValue) { return; }
            Log.ToConsole(LogMsgType.Outgoing, "ListBox_SelectionChanged " + listBox.Name + " : " + listBox.SelectedValue);
            Global.commProcess.UpdateSetupData(setup);
        }

    }
}
