/*
 * Wires a parameter page to shared parameter and radio data and forwards user edits to the device
 * link. The constructor attaches sliders and toggles to entries in Global.Informations and derives
 * enabled states and flag labels from those entries. The handlers map each control's Name onto a
 * Param member and push that parameter when Global.commProcess exists and
 * Global.Config.OnConnected is true. The reset button restores a fixed group of swash values, then
 * resends and re-reads everything.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Controls;

using Norremex.Converters;
using Norremex.GH57.Struct;
using System.Windows.Controls.Primitives;

namespace Norremex.GH57.Pages
{
    public partial class Param_Page1 : System.Windows.Controls.Page 
    {
        public Param_Page1()
        {
            InitializeComponent();

            // Each slider's Name must match a Param member, because Slider_UserValueChanged turns
            // the name back into a Param with Enum.Parse.
            Global.setParamSlider(Swash_Style);
            Global.setParamSlider(Swash_Agility);
            Global.setParamSlider(Swash_Gain);

            Global.setParamSlider(F3C_Gain);

            Global.setBinding(F3C_Flag,
               ToggleButton.IsCheckedProperty,
               Global.Informations.GetParamDataProperty(Param.F3C_Flag), "UIValue");

            Global.setParamSlider(Swash_DeadBand);
            Global.setParamSlider(Ele_Pre_Comp);
            Global.setParamSlider(Swash_Expo);
            Global.setParamSlider(Runup_Speed_Limit);
            Global.setBinding(Runup_Speed_Enabled,
             ToggleButton.IsCheckedProperty,
             Global.Informations.GetParamDataProperty(Param.Runup_Speed_Enabled), "UIValue");
            // Runup_Speed_Limit's IsEnabled follows the same UIValue the Runup_Speed_Enabled
            // toggle is bound to, so switching the toggle enables or greys out the limit slider.
            Global.setBinding(Runup_Speed_Limit,
             Slider.IsEnabledProperty,
              Global.Informations.GetParamDataProperty(Param.Runup_Speed_Enabled), "UIValue");
            // The same MultiBinding swashGainInUse drives both the Aux2_0 flag and Swash_Gain's
            // enabled state, so a change to it changes both.
            MultiBinding swashGainInUse = new MultiBinding() { Mode = System.Windows.Data.BindingMode.OneWay, Converter = new ORConverter() };
            // Each child binding turns one source value into a result through its own
            // ComparedConverter settings: one reads F3C_Flag, the other the Aux2 radio channel.
            // The MultiBinding's converter then merges the two.
            swashGainInUse.Bindings.Add(new Binding("UIValue") { Source = Global.Informations.GetParamDataProperty(Param.F3C_Flag), Mode = System.Windows.Data.BindingMode.OneWay, Converter = new ComparedConverter(0, true, false, 0) });
            swashGainInUse.Bindings.Add(new Binding("UIValue") { Source = Global.Informations.GetRadioProperty(Radio.Aux2), Mode = System.Windows.Data.BindingMode.OneWay, Converter = new ComparedConverter(true, false, 20.0) });
            Aux2_0.SetBinding(Norremex.Controls.FlagLabel.OnSettedProperty, swashGainInUse);
            
            Swash_Gain.SetBinding(Slider.IsEnabledProperty, swashGainInUse);

            // Built from the same two sources as swashGainInUse, but with different comparison
            // settings and ANDConverter, so it drives Aux2_1 and F3C_Gain separately.
            MultiBinding f3cGainInUse = new MultiBinding() { Mode = System.Windows.Data.BindingMode.OneWay, Converter = new ANDConverter() };
            f3cGainInUse.Bindings.Add(new Binding("UIValue") { Source = Global.Informations.GetParamDataProperty(Param.F3C_Flag), Mode = System.Windows.Data.BindingMode.OneWay, Converter = new ComparedConverter(1, true, false, 1) });
            f3cGainInUse.Bindings.Add(new Binding("UIValue") { Source = Global.Informations.GetRadioProperty(Radio.Aux2), Mode = System.Windows.Data.BindingMode.OneWay, Converter = new ComparedConverter(21, true, false) });
            Aux2_1.SetBinding(Norremex.Controls.FlagLabel.OnSettedProperty, f3cGainInUse);

            Global.setBinding(F3C_Gain,
             Slider.IsEnabledProperty,
              Global.Informations.GetParamDataProperty(Param.F3C_Flag), "UIValue");
            // F3C_Gain's enabled state follows f3cGainInUse, which combines F3C_Flag and the Aux2
            // channel through ANDConverter.
            F3C_Gain.SetBinding(Slider.IsEnabledProperty, f3cGainInUse);

             // Only in locked configurations, LockPanel is enabled one-way from
             // Global.Config.OnConnected, so its controls are editable only while connected.
             if (Global.Config.Locked)
             {
                Global.setBinding(LockPanel,
                 Grid.IsEnabledProperty,
                  Global.Config, "OnConnected", BindingMode.OneWay);
             }
            

          
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            Log.ToConsole(LogMsgType.Incoming, "Param_Page1 Loaded");
            // Records index 0 as the current page on the shared Informations object.
            Global.Informations.Page = 0;

        }

        private void Slider_UserValueChanged(object sender, RoutedEventArgs e)
        {
            System.Windows.Controls.Slider s = (System.Windows.Controls.Slider)sender;

            // Enum.Parse throws ArgumentException if the slider's Name is not a Param member name,
            // so renaming a slider requires a matching enum entry.
            Param p = (Param)Enum.Parse(typeof(Param), s.Name);

            Log.ToConsole(LogMsgType.Outgoing, "Slider_UserValueChanged " + s.Name + " : " + s.Value + " send " + Global.Informations.GetParamDataValue(p));

            // Without a comm process or a live connection nothing is sent, though the log line
            // above is still written.
            if (Global.commProcess != null && Global.Config.OnConnected)
            {
                Global.commProcess.UpdateParamData(p);
            }
        }

        
           
         private void btnReset_Click(object sender, RoutedEventArgs e)
         {
             Log.ToConsole(LogMsgType.Normal, "btn Cyclic Reset Click ");

             // Strings come from the loaded language XML; if either node is missing,
             // SelectSingleNode returns null and reading InnerText throws.
             string title = Global.xmlDocument.Document.SelectSingleNode("/Lang/Param_1/ResetTip/Title").InnerText;
             string stip = Global.xmlDocument.Document.SelectSingleNode("/Lang/Param_1/ResetTip/Content").InnerText;

             MessageBoxResult result = MessageBox.Show(stip, title, MessageBoxButton.OKCancel, MessageBoxImage.Warning);

             if (result == MessageBoxResult.Cancel)
                 return;

             // Only these six swash values are cleared; F3C_Flag, F3C_Gain and the run-up settings
             // keep their current values.
             Global.Informations.GetParamDataProperty(Param.Swash_Agility).Clear();
             Global.Informations.GetParamDataProperty(Param.Swash_Style).Clear();
             Global.Informations.GetParamDataProperty(Param.Swash_Gain).Clear();

             Global.Informations.GetParamDataProperty(Param.Ele_Pre_Comp).Clear();
             Global.Informations.GetParamDataProperty(Param.Swash_Expo).Clear();

             Global.Informations.GetParamDataProperty(Param.Swash_DeadBand).Clear();


             if (Global.commProcess != null && Global.Config.OnConnected)
             {
                 // Pushes every parameter, not just the cleared ones, and then asks for all of
                 // them back.
                 Global.commProcess.UpdateAllParamData();
                 Global.commProcess.AskAllParamData();
             }
         }
         private void ToggleButton_Click(object sender, RoutedEventArgs e)
         {
             System.Windows.Controls.Primitives.ToggleButton s = (System.Windows.Controls.Primitives.ToggleButton)sender;

             Param p = (Param)Enum.Parse(typeof(Param), s.Name);

             // Confirmation is asked only when F3C_Flag is being switched on; switching it off
             // goes straight to sending.
             if (p == Param.F3C_Flag && s.IsChecked == true)
             {
                 string tip = Global.xmlDocument.Document.SelectSingleNode("/Lang/Param_1/F3C_Gain/Tip").InnerText;
                 MessageBoxResult result = MessageBox.Show(tip, "", MessageBoxButton.OKCancel, MessageBoxImage.Warning);

                 if (result == MessageBoxResult.Cancel)
                 {
                     // Setting IsChecked in code does not raise Click again, so cancelling reverts
                     // the toggle and returns before anything is logged or sent.
                     s.IsChecked = false;
                     e.Handled = true;
                     return;
                 }
            }

             Log.ToConsole(LogMsgType.Outgoing, "ToggleButton_Click " + s.Name + " : " + s.IsChecked + " " + Global.Informations.GetParamDataProperty(p).UIValue);

            if (Global.commProcess != null && Global.Config.OnConnected)
             {
                 Global.commProcess.UpdateParamData(p);
             }
         }

         
    }
}
