/*
 * Drives the tail servo setup page. List boxes and sliders are attached to setup entries, and the
 * left and right limit sliders are enabled from the rudder radio value. User changes are mapped by
 * control Name to a Setup member and sent over Global.commProcess only while connected. The reset
 * button restores the three rudder travel values and sends each one.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Controls;

using Norremex.Converters;
using Norremex.GH57.Struct;


using Norremex.Controls;

namespace Norremex.GH57.Pages
{
    public partial class Setup_Page6 : System.Windows.Controls.Page
    {
        public Setup_Page6()
        {
            InitializeComponent();

            Global.setSetupListBox(Half_Pwm_Serov);
            Global.setSetupListBox(Servo_Rev_Rud);
            Global.setSetupSlider(Rud_Llimit);
            Global.setSetupSlider(Rud_Zero_Col);
            Global.setSetupSlider(Rud_Rlimit);


            // bind other stuff

            RadioProperty rp = Global.Informations.GetRadioProperty(Radio.Rud);

            // Each limit slider's IsEnabled follows the rudder RadioProperty's UIValue one-way,
            // with separate ComparedConverter settings for the left and right sides.
            Global.setBinding(this.Rud_Llimit, Control.IsEnabledProperty,
                rp, "UIValue", BindingMode.OneWay, new ComparedConverter(true, false, -10));

            Global.setBinding(this.Rud_Rlimit, Control.IsEnabledProperty,
                rp, "UIValue", BindingMode.OneWay, new ComparedConverter(10, true, false));

            // As on the parameter page, a locked configuration ties LockPanel's enabled state to
            // the connection.
            if (Global.Config.Locked)
            {
                Global.setBinding(LockPanel,
               Grid.IsEnabledProperty,
                Global.Config, "OnConnected", BindingMode.OneWay);
            }
        
        }

       

          private void Page_Loaded(object sender, RoutedEventArgs e)
          {
              Log.ToConsole(LogMsgType.Incoming, "Setup_Page6 Loaded");
              Global.Informations.Page = 12;

              // Marks only the rudder input and rudder output as in use; all other listed
              // indicators are cleared each time the page loads.
              Input_AIL.IsInUse = false;
              Input_ELE.IsInUse = false;
              Input_PIT.IsInUse = false;
              Input_RUD.IsInUse = true;
              Input_THR.IsInUse = false;

              Output_Servo1.IsInUse = false;
              Output_Servo2.IsInUse = false;
              Output_Servo3.IsInUse = false;
              Output_RUD.IsInUse = true;
              Output_THR.IsInUse = false;

          }

          private void ListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
          {
              System.Windows.Controls.ListBox l = (System.Windows.Controls.ListBox)sender;

              Setup s = (Setup)Enum.Parse(typeof(Setup), l.Name);

             if (Global.commProcess != null && Global.Config.OnConnected)
              {
                  // The unboxing cast requires SelectedValue to hold a float and throws if it is
                  // null or another type. The update is sent only once the stored setup UIValue
                  // already equals the selection; otherwise the handler returns without logging or
                  // sending.
                  if ((float)l.SelectedValue != Global.Informations.GetSetupDataProperty(s).UIValue) return;
                  Log.ToConsole(LogMsgType.Outgoing, "ListBox_SelectionChanged " + l.Name + " : " + l.SelectedValue);

                  Global.commProcess.UpdateSetupData(s);

              }
          }


          private void Slider_UserValueChanged(object sender, RoutedEventArgs e)
          {
              System.Windows.Controls.Slider slider = (System.Windows.Controls.Slider)sender;

              // Enum.Parse requires the slider Name to match a Setup member exactly.
              Setup setup = (Setup)Enum.Parse(typeof(Setup), slider.Name);
             if (Global.commProcess != null && Global.Config.OnConnected)
              {

                  Log.ToConsole(LogMsgType.Outgoing, "Slider_UserValueChanged " + slider.Name + " : " + slider.Value);
                  Global.commProcess.UpdateSetupData(setup);

              }
          }


          private void btnReset_Click(object sender, RoutedEventArgs e)
          {
              Log.ToConsole(LogMsgType.Normal, "btn Tail Travel Reset Click ");

              string title = Global.xmlDocument.Document.SelectSingleNode("/Lang/Setup_6/TailTravel/ResetTip/Title").InnerText;
              string stip = Global.xmlDocument.Document.SelectSingleNode("/Lang/Setup_6/TailTravel/ResetTip/Content").InnerText;

              MessageBoxResult result = MessageBox.Show(stip, title, MessageBoxButton.OKCancel, MessageBoxImage.Warning);

              if (result == MessageBoxResult.Cancel)
                  return;

              // Only the three rudder travel values are reset, and each is sent on its own rather
              // than through a send-all call.
              Global.Informations.GetSetupDataProperty(Setup.Rud_Llimit).Clear();
              Global.Informations.GetSetupDataProperty(Setup.Rud_Zero_Col).Clear();
              Global.Informations.GetSetupDataProperty(Setup.Rud_Rlimit).Clear();

              if (Global.commProcess != null && Global.Config.OnConnected)
              {

                  Global.commProcess.UpdateSetupData(Setup.Rud_Llimit);
                  Global.commProcess.UpdateSetupData(Setup.Rud_Zero_Col);
                  Global.commProcess.UpdateSetupData(Setup.Rud_Rlimit);
              }
          }

    }
}
