/*
 * Code-behind for a governor setup page. The constructor wires the bindings. Governor_Mode's
 * UIValue enables the throttle and RPM panels through a comparison converter, and the sensor flag
 * follows Magnet_Detect. Two multi-bindings derive engine and blade RPM from Governor_Mode, the
 * Aux1 radio value and the gear ratio. Event handlers match control names to Struct.Setup members,
 * write into Global.Informations and push each change through commProcess only while connected.
 * The two throttle buttons capture the live Thr radio value as the maximum or the idle throttle
 * point.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Norremex.GH57;

namespace Norremex.GH57.Pages
{
    public partial class Setup_Page8 : Page
    {
        public Setup_Page8()
        {
            InitializeComponent();
            Global.setSetupListBox(Governor_Mode);
            Global.setBinding(Sensor_Detect, Norremex.Controls.FlagLabel.OnSettedProperty, Global.Informations.GetRadioProperty(Norremex.GH57.Struct.Radio.Magnet_Detect), "UIValue");
            // THR_Panel and RPM_Panel share the same Governor_Mode source and converter settings,
            // so they always switch their enabled state together.
            Global.setBinding(THR_Panel, Grid.IsEnabledProperty, Global.Informations.GetSetupDataProperty(Norremex.GH57.Struct.Setup.Governor_Mode), "UIValue", new Norremex.Converters.ComparedConverter(1, true, false, 1));
            Global.setBinding(RPM_Panel, Grid.IsEnabledProperty, Global.Informations.GetSetupDataProperty(Norremex.GH57.Struct.Setup.Governor_Mode), "UIValue", new Norremex.Converters.ComparedConverter(1, true, false, 1));
            Global.setRadioSlider(Aux1);
            Global.setBinding(Gear_Ratio, TextBox.TextProperty, Global.Informations.GetSetupDataProperty(Norremex.GH57.Struct.Setup.Gear_Ratio), "UIValue");
            // Gear_Ratio_Tip's visibility follows Gear_Ratio's IsFocused through a
            // VisibilityConverter, so the tip tracks focus on the ratio box.
            Binding GearRatioTipVisibility_Binding = new Binding("IsFocused")
            {
                ElementName = "Gear_Ratio",
                Mode = BindingMode.OneWay,
                Converter = new Norremex.Converters.VisibilityConverter(true, Visibility.Visible, Visibility.Hidden),
            };
            Gear_Ratio_Tip.SetBinding(Grid.VisibilityProperty, GearRatioTipVisibility_Binding);

            // Engine RPM is recomputed whenever Governor_Mode or Aux1 changes; the binding order
            // must match the indices EngineRPMConverter reads (0 = mode, 1 = Aux1).
            MultiBinding Engine_RPM_Binding = new MultiBinding()
            {
                Mode = BindingMode.OneWay,
                Converter = new EngineRPMConverter(),
            };
            Engine_RPM_Binding.Bindings.Add(new Binding("UIValue")
            {
                Source = Global.Informations.GetSetupDataProperty(Norremex.GH57.Struct.Setup.Governor_Mode),
            });
            Engine_RPM_Binding.Bindings.Add(new Binding("Value")
            {
                Source = Global.Informations.GetRadioProperty(Norremex.GH57.Struct.Radio.Aux1),
            });
            Engine_RPM.SetBinding(Norremex.Controls.NumericBox.ValueProperty, Engine_RPM_Binding);

            // Blade RPM adds the Gear_Ratio box's Value as a third input at index 2, which
            // BladeRPMConverter requires to be a decimal.
            MultiBinding Blade_RPM_Binding = new MultiBinding()
            {
                Mode = BindingMode.OneWay,
                Converter = new BladeRPMConverter(),
            };
            Blade_RPM_Binding.Bindings.Add(new Binding("UIValue")
            {
                Source = Global.Informations.GetSetupDataProperty(Norremex.GH57.Struct.Setup.Governor_Mode),
            });
            Blade_RPM_Binding.Bindings.Add(new Binding("Value")
            {
                Source = Global.Informations.GetRadioProperty(Norremex.GH57.Struct.Radio.Aux1),
            });
            Blade_RPM_Binding.Bindings.Add(new Binding("Value")
            {
                ElementName = "Gear_Ratio",
            });
            Blade_RPM.SetBinding(Norremex.Controls.NumericBox.ValueProperty, Blade_RPM_Binding);

            // When the config is locked, LockPanel's enabled state follows Config.OnConnected for
            // the life of the page.
            if (Global.Config.Locked)
            {
                Global.setBinding(LockPanel, Grid.IsEnabledProperty, Global.Config, "OnConnected", BindingMode.OneWay);
            }
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            Log.ToConsole(LogMsgType.Incoming, "Setup_Page8 Loaded");
            Global.Informations.Page = Global.Page.Setup_Page8;
            // On this page only the throttle input and throttle output indicators are flagged as
            // in use; every other channel is cleared.
            Input_AIL.IsInUse = false;
            Input_ELE.IsInUse = false;
            Input_PIT.IsInUse = false;
            Input_RUD.IsInUse = false;
            Input_THR.IsInUse = true;
            Output_Servo1.IsInUse = false;
            Output_Servo2.IsInUse = false;
            Output_Servo3.IsInUse = false;
            Output_RUD.IsInUse = false;
            Output_THR.IsInUse = true;
            // Logs both the raw Value and the UIValue of Min_Thr and Max_Thr; nothing is changed
            // here.
            Log.ToConsole(LogMsgType.Normal, "  " + Global.Informations.GetSetupDataProperty(Norremex.GH57.Struct.Setup.Min_Thr).Value
                + "   " + Global.Informations.GetSetupDataProperty(Norremex.GH57.Struct.Setup.Max_Thr).Value);
            Log.ToConsole(LogMsgType.Normal, "  " + Global.Informations.GetSetupDataProperty(Norremex.GH57.Struct.Setup.Min_Thr).UIValue
                + "   " + Global.Informations.GetSetupDataProperty(Norremex.GH57.Struct.Setup.Max_Thr).UIValue);
        }

        private void ListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            System.Windows.Controls.ListBox Change = (System.Windows.Controls.ListBox)sender;
            var s = (Norremex.GH57.Struct.Setup)Enum.Parse(typeof(Norremex.GH57.Struct.Setup), Change.Name);
            if (Global.commProcess == null || !Global.Config.OnConnected) return;
            // Proceeds only when the selection already matches the stored UIValue.
            if ((float)Change.SelectedValue != Global.Informations.GetSetupDataProperty(s).UIValue) return;
            // Choosing 1 needs a Yes in the confirmation box; answering No puts the selection back
            // to 0 and returns without sending from this call.
            if ((float)Change.SelectedValue == 1)
            {
                string title = Global.xmlDocument.Document.SelectSingleNode("/Lang/Setup_8/EnabledTip/Title").InnerText;
                string content = Global.xmlDocument.Document.SelectSingleNode("/Lang/Setup_8/EnabledTip/Content").InnerText;
                MessageBoxResult RecheckResult = MessageBox.Show(content, title, MessageBoxButton.YesNo, MessageBoxImage.Exclamation);
                if (RecheckResult == MessageBoxResult.No)
                {
                    Change.SelectedValue = 0.0f;
                    return;
                }
            }
            Log.ToConsole(LogMsgType.Outgoing, "ListBox_SelectionChanged " + Change.Name + " : " + Change.SelectedValue);
            Global.commProcess.UpdateSetupData(s);
        }
        private void btnFullTHR_Click(object sender, RoutedEventArgs e)
        {
            Log.ToConsole(LogMsgType.Error, " " + Global.Informations.GetRadioValue(Struct.Radio.Thr));
            if (Global.commProcess == null || !Global.Config.OnConnected) return;
            // Copies the current Thr radio UIValue into Max_Thr, so a stick held at full throttle
            // becomes the stored maximum; the success message appears only when UpdateSetupData
            // returns true.
            Global.Informations.GetSetupDataProperty(Norremex.GH57.Struct.Setup.Max_Thr).UIValue = Global.Informations.GetRadioProperty(Struct.Radio.Thr).UIValue;
            if (!Global.commProcess.UpdateSetupData(Norremex.GH57.Struct.Setup.Max_Thr)) return;
            string content = Global.xmlDocument.Document.SelectSingleNode("/Lang/Setup_8/Max_Thr/SuccessedTip").InnerText;
            MessageBox.Show(content, "", MessageBoxButton.OK, MessageBoxImage.Information);
        }
        private void btnIdleTHR_Click(object sender, RoutedEventArgs e)
        {
            Log.ToConsole(LogMsgType.Error, " " + Global.Informations.GetRadioValue(Struct.Radio.Thr));
            if (Global.commProcess == null || !Global.Config.OnConnected) return;
            // Works like the full-throttle button, but stores the live Thr UIValue as Min_Thr.
            Global.Informations.GetSetupDataProperty(Norremex.GH57.Struct.Setup.Min_Thr).UIValue = Global.Informations.GetRadioProperty(Struct.Radio.Thr).UIValue;
            if (!Global.commProcess.UpdateSetupData(Norremex.GH57.Struct.Setup.Min_Thr)) return;
            string content = Global.xmlDocument.Document.SelectSingleNode("/Lang/Setup_8/Min_Thr/SuccessedTip").InnerText;
            MessageBox.Show(content, "", MessageBoxButton.OK, MessageBoxImage.Information);
        }
        private void NumericBox_ValueChanged(object sender, RoutedEventArgs e)
        {
            Norremex.Controls.NumericBox Change = (Norremex.Controls.NumericBox)sender;
            var s = (Norremex.GH57.Struct.Setup)Enum.Parse(typeof(Norremex.GH57.Struct.Setup), Change.Name);
            // Moves focus onto Gear_Ratio_Tip before the connection check, so this happens even
            // when offline.
            Gear_Ratio_Tip.Focus();
            if (Global.commProcess == null || !Global.Config.OnConnected) return;
            // When offline, the return above skips this line, so the typed value is not stored in
            // UIValue.
            Global.Informations.GetSetupDataProperty(s).UIValue = (float)Change.Value;
            Log.ToConsole(LogMsgType.Outgoing, "NumericBox_LostFocus " + Change.Name + " : " + Change.Value + " " + Global.Informations.GetSetupDataProperty(s).UIValue);
            Global.commProcess.UpdateSetupData(s);
        }


        /// <summary>
        /// Returns engine RPM as a decimal. The result is 0 when Governor_Mode is 0 or Aux1 is
        /// below 1024. Otherwise it is 10000 plus 12.5 per step above 1024, truncated to int.
        /// Example: Aux1 = 1500 gives 12.5 * 476 = 5950, so the result is 15950.
        /// </summary>
        private class EngineRPMConverter : IMultiValueConverter
        {
            public object Convert(object[] values, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                // On a type mismatch the converter logs the error and returns an int 0 rather than
                // a decimal.
                if (!((values[0] is float && values[1] is UInt16))) { Log.ToConsole(LogMsgType.Error, "Norremex.GH57.Pages.SetupPage8.EngineRPMConverter: Error values type"); return 0; }
                float governorMode = (float)values[0];
                UInt16 aux1 = (UInt16)values[1];
                if (governorMode == 0 || aux1 < 1024) return 0;
                return (decimal)((int)(12.5 * (aux1 - 1024)) + 10000);
            }
            public object[] ConvertBack(object value, System.Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
            {
                // The bindings are one-way, so nothing flows back from the target.
                return new object[] { };
            }
        }
        /// <summary>
        /// Divides the same engine RPM figure by the gear ratio and truncates the result. Example:
        /// Aux1 = 1500 with a ratio of 10 gives (5950 + 10000) / 10 = 1595.
        /// </summary>
        private class BladeRPMConverter : IMultiValueConverter
        {
            public object Convert(object[] values, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                if (!((values[0] is float && values[1] is UInt16 && values[2] is decimal))) { Log.ToConsole(LogMsgType.Error, "Norremex.GH57.Pages.SetupPage8.BladeRPMConverter: Error values type"); return 0; }
                float governorMode = (float)values[0];
                UInt16 aux1 = (UInt16)values[1];
                decimal gearRatio = (decimal)values[2];
                if (governorMode == 0 || aux1 < 1024) return 0;
                // The division runs in double before truncation, so 15950 / 8.5 = 1876.47 becomes
                // 1876.
                return (decimal)((int)((12.5 * (aux1 - 1024) + 10000) / (double)gearRatio));
            }
            public object[] ConvertBack(object value, System.Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
            {
                return new object[] { };
            }
        }
    }
}
