/*
 * Code-behind for a radio setup page. Its eight channel sliders are set up through
 * Global.setRadioSlider, and LockPanel follows the connection state when the configuration is
 * locked. On each load it records page 2 in Global.Informations. It also marks the five input
 * indicators as in use and the five output indicators as not in use.
 */
using Norremex.GH57.Struct;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;


namespace Norremex.GH57.Pages
{
    /// <summary>
    /// Interaction logic for Setup_Page2.xaml
    /// </summary>
    public partial class Setup_Page2 : Page
    {
        public Setup_Page2()
        {
            this.InitializeComponent();

            Global.setRadioSlider(Ail);
            Global.setRadioSlider(Ele);
            Global.setRadioSlider(Pit);
            Global.setRadioSlider(Rud);
            Global.setRadioSlider(Thr);
            Global.setRadioSlider(Gear);
            Global.setRadioSlider(Aux1);
            Global.setRadioSlider(Aux2);
            if (Global.Config.Locked)
            {
                Global.setBinding(this.LockPanel, IsEnabledProperty, Global.Config, "OnConnected", BindingMode.OneWay);
            }
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            Log.ToConsole(LogMsgType.Incoming, "Setup_Page2 Loaded");
            Global.Informations.Page = 2;

            // These flags are set in Loaded rather than the constructor, so they are reapplied
            // each time the page is loaded.
            Input_AIL.IsInUse = true;
            Input_ELE.IsInUse = true;
            Input_PIT.IsInUse = true;
            Input_RUD.IsInUse = true;
            Input_THR.IsInUse = true;
            Output_Servo1.IsInUse = false;
            Output_Servo2.IsInUse = false;
            Output_Servo3.IsInUse = false;
            Output_RUD.IsInUse = false;
            Output_THR.IsInUse = false;

        }

    }
}
