/*
 * Code-behind for a tail parameter page. Its sliders and a toggle are wired to shared parameter
 * data in Global.Informations, and each user change is pushed through Global.commProcess only
 * while a connection is up. Handlers find the changed parameter by parsing the control's Name as a
 * Param member, so every control name must match a member exactly. The reset button asks for
 * confirmation and clears the nine tail parameters. When connected, it then sends all parameters
 * and requests them all back.
 */
using Norremex.GH57.Struct;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;


namespace Norremex.GH57.Pages
{
    /// <summary>
    /// Interaction logic for Param_Page2.xaml
    /// </summary>
    public partial class Param_Page2 : Page
    {
        public Param_Page2()
        {
            this.InitializeComponent();

            Global.setParamSlider(this.Yaw_Rate);
            Global.setParamSlider(this.Rud_Gain);
            Global.setParamSlider(this.Rud_Expo);
            Global.setParamSlider(this.Rud_Deadband);
            Global.setParamSlider(this.Rud_Stop_Gain_A);
            Global.setParamSlider(this.Rud_Stop_Gain_B);
            Global.setParamSlider(this.Tail_Pit_Compensation);
            Global.setParamSlider(this.Tail_Cyclic_Compensation);
            // The toggle's IsChecked is bound to the UIValue of the Heli_Size parameter data
            // object.
            Global.setBinding(this.Heli_Size, ToggleButton.IsCheckedProperty, Global.Informations.GetParamDataProperty(Param.Heli_Size), "UIValue");
            // Locked is checked only at construction. When it is set, LockPanel is enabled only
            // while OnConnected is true. Otherwise no binding is made here.
            if (Global.Config.Locked)
            {
                Global.setBinding(this.LockPanel, IsEnabledProperty, Global.Config, "OnConnected", BindingMode.OneWay);
            }
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            Log.ToConsole(LogMsgType.Incoming, "Param_Page2 Loaded");
            // Each load records this page as 0 in the shared state; the setup pages record 2 and
            // 4.
            Global.Informations.Page = 0;

        }

        private void Slider_UserValueChanged(object sender, RoutedEventArgs e)
        {
            Slider slider = (Slider)sender;
            // Enum.Parse throws ArgumentException if the slider's Name is not a Param member.
            Param param = (Param)Enum.Parse(typeof(Param), slider.Name);

            // Log
            Log.ToConsole(LogMsgType.Outgoing, "Slider_UserValueChanged " + slider.Name + " : " + slider.Value);

            // request update paramValue
            if ((Global.commProcess == null) || (!Global.Config.OnConnected))
                return;
            // Only the parameter identifier is passed, not slider.Value.
            Global.commProcess.UpdateParamData(param);
        }

        private void ToggleButton_Click(object sender, RoutedEventArgs e)
        {
            // click event launch
            ToggleButton toggleButton = (ToggleButton)(sender);
            Param param = (Param)Enum.Parse(typeof(Param), toggleButton.Name);

            // Log
            Log.ToConsole(LogMsgType.Outgoing, "ToggleButton_Click " + toggleButton.Name + " : " + toggleButton.IsChecked + " " + Global.Informations.GetParamDataProperty(param).UIValue);

            // request update paramValue
            if ((Global.commProcess == null) || (!Global.Config.OnConnected))
                return;
            Global.commProcess.UpdateParamData(param);
        }


        // Reset
        private void btnReset_Click(object sender, RoutedEventArgs e)
        {
            Log.ToConsole(LogMsgType.Normal, "btn Tail Reset Click ");


            // The dialog caption and text come from the loaded language document under
            // /Lang/Param_2/ResetTip.
            string Caption = Global.xmlDocument.Document.SelectSingleNode("/Lang/Param_2/ResetTip/Title").InnerText;
            string messageBoxText = Global.xmlDocument.Document.SelectSingleNode("/Lang/Param_2/ResetTip/Content").InnerText;

            MessageBoxResult result = MessageBox.Show(messageBoxText, Caption, MessageBoxButton.OKCancel, MessageBoxImage.Warning);
            // Only Cancel aborts; OK goes on to the reset.
            if (result == MessageBoxResult.Cancel) return;


            // The clears run even when disconnected, so local values are reset whether or not
            // anything is sent below.
            Global.Informations.GetParamDataProperty(Param.Rud_Expo).Clear();
            Global.Informations.GetParamDataProperty(Param.Rud_Deadband).Clear();
            Global.Informations.GetParamDataProperty(Param.Yaw_Rate).Clear();
            Global.Informations.GetParamDataProperty(Param.Rud_Gain).Clear();
            Global.Informations.GetParamDataProperty(Param.Rud_Stop_Gain_A).Clear();
            Global.Informations.GetParamDataProperty(Param.Rud_Stop_Gain_B).Clear();
            Global.Informations.GetParamDataProperty(Param.Tail_Pit_Compensation).Clear();
            Global.Informations.GetParamDataProperty(Param.Tail_Cyclic_Compensation).Clear();
            Global.Informations.GetParamDataProperty(Param.Heli_Size).Clear();

            if ((Global.commProcess == null) || (!Global.Config.OnConnected)) return;

            // Order matters here: first every local value is sent, then all values are requested
            // back.
            Global.commProcess.UpdateAllParamData();    // to CTX
            Global.commProcess.AskAllParamData();       // from CTX

        }
    }
}
