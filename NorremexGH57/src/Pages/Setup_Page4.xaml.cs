/*
 * Code-behind for the sub-trim and swashplate-trim page. The constructor registers six sliders
 * with Global.setSetupSlider. When Config.Locked is set, LockPanel is enabled only while
 * connected. Loading the page sets the shared page number and which input and output indicators
 * are active. Slider changes and the two reset buttons write to Global.Informations and send
 * through commProcess.UpdateSetupData, and only send when connected.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Media.Animation;

namespace Norremex.GH57.Pages
{
    public partial class Setup_Page4 : Page
    {
        public Setup_Page4()
        {
            InitializeComponent();
            Global.setSetupSlider(Subtrim_Ale);
            Global.setSetupSlider(Subtrim_Ele);
            Global.setSetupSlider(Subtrim_Pit);

            Global.setSetupSlider(Swash_Trim_Pit);
            Global.setSetupSlider(Swash_Trim_Ale);
            Global.setSetupSlider(Swash_Trim_Ele);

            // Locked is read once, at construction; changing it later neither adds nor removes
            // this binding.
            if (Global.Config.Locked)
            {
                // OneWay binding: LockPanel.IsEnabled follows Config.OnConnected, so with Locked
                // true the panel is disabled until OnConnected becomes true.
                Global.setBinding(LockPanel, UIElement.IsEnabledProperty, Global.Config, "OnConnected", BindingMode.OneWay);
            }
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            Log.ToConsole(LogMsgType.Incoming, "Setup_Page4 Loaded");
            
            // Setup_Page9 sets this same property back to 0 when it loads.
            Global.Informations.Page = 9;

            // All five input indicators are off and only the three servo outputs are on, since
            // this page trims only those three channels.
            Input_AIL.IsInUse = false;
            Input_ELE.IsInUse = false;
            Input_PIT.IsInUse = false;
            Input_RUD.IsInUse = false;
            Input_THR.IsInUse = false;

            Output_Servo1.IsInUse = true;
            Output_Servo2.IsInUse = true;
            Output_Servo3.IsInUse = true;
            Output_RUD.IsInUse = false;
            Output_THR.IsInUse = false;
        }

        private void Slider_UserValueChanged(object sender, RoutedEventArgs e)
        {
            Slider slider = (Slider)sender;
            // The slider's Name must exactly match a Setup member, or Enum.Parse throws before the
            // connection check runs.
            Norremex.GH57.Struct.Setup setup = (Norremex.GH57.Struct.Setup)Enum.Parse(typeof(Norremex.GH57.Struct.Setup), slider.Name);

            // While offline the change is only logged out of sight; nothing is queued, so the
            // device is not updated by this handler later.
            if (Global.commProcess == null || (!Global.Config.OnConnected)) { return; }
            Log.ToConsole(LogMsgType.Outgoing, "Slider_UserValueChanged " + slider.Name + " : " + slider.Value);
            Global.commProcess.UpdateSetupData(setup);
        }

        private void btnServo_Click(object sender, RoutedEventArgs e)
        {
            Log.ToConsole(LogMsgType.Normal, "btn ServoTrim Reset Click ");
            // SelectSingleNode returns null for a path missing from the language file, so reading
            // InnerText would then throw.
            string caption = Global.xmlDocument.Document.SelectSingleNode("/Lang/Setup_4/ServoTrim/ResetTip/Title").InnerText;
            string Content = Global.xmlDocument.Document.SelectSingleNode("/Lang/Setup_4/ServoTrim/ResetTip/Content").InnerText;
            MessageBoxResult result = MessageBox.Show(Content, caption, MessageBoxButton.OKCancel, MessageBoxImage.Warning);
            // Only Cancel stops the reset; OK goes on to clear the three sub-trim values.
            if (result == MessageBoxResult.Cancel) { return; }
            // reset value.
            Global.Informations.GetSetupDataProperty(Norremex.GH57.Struct.Setup.Subtrim_Ale).Clear();
            Global.Informations.GetSetupDataProperty(Norremex.GH57.Struct.Setup.Subtrim_Ele).Clear();
            Global.Informations.GetSetupDataProperty(Norremex.GH57.Struct.Setup.Subtrim_Pit).Clear();

            // The local values are already cleared at this point, so an offline reset changes only
            // the local data and is not sent to the device by this method.
            if (Global.commProcess == null || (!Global.Config.OnConnected)) { return; }
            // set to GH-57.
            Global.commProcess.UpdateSetupData(Norremex.GH57.Struct.Setup.Subtrim_Ale);
            Global.commProcess.UpdateSetupData(Norremex.GH57.Struct.Setup.Subtrim_Ele);
            Global.commProcess.UpdateSetupData(Norremex.GH57.Struct.Setup.Subtrim_Pit);
        }

        private void btnSwashReset_Click(object sender, RoutedEventArgs e)
        {
            Log.ToConsole(LogMsgType.Normal, "btn Swashplate Reset Click ");
            string caption = Global.xmlDocument.Document.SelectSingleNode("/Lang/Setup_4/SwashplateTrim/ResetTip/Title").InnerText;
            string Content = Global.xmlDocument.Document.SelectSingleNode("/Lang/Setup_4/SwashplateTrim/ResetTip/Content").InnerText;
            MessageBoxResult result = MessageBox.Show(Content, caption, MessageBoxButton.OKCancel, MessageBoxImage.Warning);
            // Same flow as the servo reset: the local values are cleared first, then sent only if
            // connected, in the order Pit, Ale, Ele.
            if (result == MessageBoxResult.Cancel) { return; }
            // reset value.
            Global.Informations.GetSetupDataProperty(Norremex.GH57.Struct.Setup.Swash_Trim_Pit).Clear();
            Global.Informations.GetSetupDataProperty(Norremex.GH57.Struct.Setup.Swash_Trim_Ale).Clear();
            Global.Informations.GetSetupDataProperty(Norremex.GH57.Struct.Setup.Swash_Trim_Ele).Clear();

            if (Global.commProcess == null || (!Global.Config.OnConnected)) { return; }
            // set to GH-57.
            Global.commProcess.UpdateSetupData(Norremex.GH57.Struct.Setup.Swash_Trim_Pit);
            Global.commProcess.UpdateSetupData(Norremex.GH57.Struct.Setup.Swash_Trim_Ale);
            Global.commProcess.UpdateSetupData(Norremex.GH57.Struct.Setup.Swash_Trim_Ele);
        }
    }
}
