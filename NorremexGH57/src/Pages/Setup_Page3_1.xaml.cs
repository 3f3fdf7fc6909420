/*
 * Code-behind for a setup page with three list boxes, each mapped by its control name to a Setup
 * enum member. A selection change forwards that setup item to Global.commProcess.UpdateSetupData,
 * but only while a connection is open.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Norremex.GH57.Struct;

namespace Norremex.GH57.Pages
{
    /// <summary>
    /// Setup_Page3_1.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class Setup_Page3_1 : Page
    {
        public Setup_Page3_1()
        {
            InitializeComponent();

            Global.setSetupListBox(Servo_Rev_Ale);
            Global.setSetupListBox(Servo_Rev_Ele);
            Global.setSetupListBox(Servo_Rev_Pit);
        }
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            Log.ToConsole(LogMsgType.Incoming, "Setup_Page3_1 Loaded");
        }
        private void ListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var listBox = (System.Windows.Controls.ListBox)sender;
            // The list box's Name must match a Setup member name exactly, because Enum.Parse
            // throws otherwise; renaming a control in XAML breaks this handler.
            var setup = (Norremex.GH57.Struct.Setup)Enum.Parse(typeof(Norremex.GH57.Struct.Setup), listBox.Name);

            if (Global.commProcess == null || !Global.Config.OnConnected)
                return;
            // SelectedValue is unboxed to float, so the items must carry float values. The update
            // is sent only when the selection equals the property's current UIValue; otherwise the
            // handler returns without sending.
            if ((float)listBox.SelectedValue != Global.Informations.GetSetupDataProperty(setup).UIValue)
                return;

            Log.ToConsole(LogMsgType.Outgoing, "ListBox_SelectionChanged " + listBox.Name + " : " + listBox.SelectedValue);

            Global.commProcess.UpdateSetupData(setup);
        }
    }
}
