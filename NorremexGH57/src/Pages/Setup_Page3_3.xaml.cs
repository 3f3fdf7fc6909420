/*
 * Code-behind for a page with three list boxes, each registered through Global.setSetupListBox. A
 * selection change is matched to a Struct.Setup member by the list box name, and that setup value
 * is sent only while commProcess exists and the config reports a connection.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Norremex.GH57.Pages
{
    public partial class Setup_Page3_3 : Page
    {
        public Setup_Page3_3()
        {
            InitializeComponent();
            Global.setSetupListBox(Servo_Rev_Ale);
            Global.setSetupListBox(Servo_Rev_Ele);
            Global.setSetupListBox(Servo_Rev_Pit);
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            Log.ToConsole(LogMsgType.Incoming, "Setup_Page3_3 Loaded");
        }

        private void ListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            System.Windows.Controls.ListBox Change = (System.Windows.Controls.ListBox)sender;
            var s = (Norremex.GH57.Struct.Setup)Enum.Parse(typeof(Norremex.GH57.Struct.Setup), Change.Name);
            if (Global.commProcess == null || !Global.Config.OnConnected) return;
            // Sending goes ahead only when the selected value already equals the stored UIValue,
            // so a selection that differs from it is not sent from here.
            if ((float)Change.SelectedValue != Global.Informations.GetSetupDataProperty(s).UIValue) return;
            Log.ToConsole(LogMsgType.Outgoing, "ListBox_SelectionChanged " + Change.Name + " : " + Change.SelectedValue);
            Global.commProcess.UpdateSetupData(s);
        }
    }
}
