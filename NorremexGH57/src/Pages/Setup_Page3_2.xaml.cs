/*
 * Code-behind for a servo-reverse setup page with three list boxes set up through
 * Global.setSetupListBox. Each handled selection change is sent through UpdateSetupData while
 * connected. The list box Name is parsed as a Setup member to find which setting changed.
 */
using Norremex.GH57.Struct;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;


namespace Norremex.GH57.Pages
{
    /// <summary>
    /// Interaction logic for Setup_Page3_2.xaml
    /// </summary>
    public partial class Setup_Page3_2 : Page
    {
        public Setup_Page3_2()
        {
            this.InitializeComponent();
            Global.setSetupListBox(Servo_Rev_Ale);
            Global.setSetupListBox(Servo_Rev_Ele);
            Global.setSetupListBox(Servo_Rev_Pit);
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            Log.ToConsole(LogMsgType.Incoming, "Setup_Page3_2 Loaded");

        }


        private void ListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ListBox listBox = (ListBox)sender;
            Setup setup = (Setup)Enum.Parse(typeof(Setup), listBox.Name);

            if ((Global.commProcess == null) || (!Global.Config.OnConnected)) return;


            // The update is sent only when the selected value, cast to float, equals the stored
            // UIValue; a mismatch returns without sending. SelectedValue must hold a boxed float,
            // or the cast throws.
            if ((float)(listBox.SelectedValue) != Global.Informations.GetSetupDataProperty(setup).UIValue) return;

            // Log
            Log.ToConsole(LogMsgType.Outgoing, "ListBox_SelectionChanged " + listBox.Name + " : " + listBox.SelectedValue);

            Global.commProcess.UpdateSetupData(setup);

        }
    }
}
