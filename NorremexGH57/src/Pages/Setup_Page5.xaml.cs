/*
 * Drives the collective and cyclic setup page: a positive and a negative trim panel, a cyclic
 * scale panel, a measure/reset/release group and sliders that each edit one setup value. Panel
 * enabling comes from bindings on the radio's pitch value and on CyclicTrim.SelectedValue, mapped
 * through ComparedConverter. Slider changes, measure steps and panel resets change the shared
 * setup data or input flags. They send data only when Global.commProcess exists and
 * Global.Config.OnConnected is true. Two six-byte packets built once in the constructor serve the
 * measure, reset and release handlers.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Controls;
using Norremex;
using Norremex.Controls;
using Norremex.Communication;
using Norremex.Converters;
using Norremex.GH57.Struct;
using Slider = System.Windows.Controls.Slider;

namespace Norremex.GH57.Pages
{
    /// <summary>
    /// Setup_Page5.xaml 的交互逻辑
    /// </summary>
    public partial class Setup_Page5 : Page
    {
        /// <summary>
        /// Payload that Measure_Selected sends with Command.UpdateSetupData: two fixed leading
        /// bytes followed by the float 1.0.
        /// </summary>
        byte[] MeasureData;
        /// <summary>
        /// Same layout as MeasureData but with 0.0 as the float; Reset_Selected and
        /// Release_Selected both send it.
        /// </summary>
        byte[] NeutralData;
        public Setup_Page5()
        {
            InitializeComponent();
            // PositivePanel.IsEnabled is fed by two inner bindings, combined by ANDConverter. The
            // first reads the live pitch UIValue from Global.Informations, and the second reads
            // the CyclicTrim selection; each is mapped by its own ComparedConverter.
            MultiBinding PositivePanelIsEnabled = new MultiBinding();
            PositivePanelIsEnabled.Mode = BindingMode.OneWay;
            PositivePanelIsEnabled.Converter = new ANDConverter();
            PositivePanelIsEnabled.Bindings.Add(new Binding("UIValue") { Source = Global.Informations.GetRadioProperty(Radio.Pit), Converter = new ComparedConverter(98, true, false) });
            PositivePanelIsEnabled.Bindings.Add(new Binding("SelectedValue") { ElementName = "CyclicTrim", Converter = new ComparedConverter(2, true, false, 2) });
            PositivePanel.SetBinding(Grid.IsEnabledProperty, PositivePanelIsEnabled);
            Global.setSetupSlider(Collect_High_Scale);
            Global.setSetupSlider(Ale_High_Trim);
            Global.setSetupSlider(Ele_High_Trim);
            
            MultiBinding NegativePanelIsEnabled = new MultiBinding();
            NegativePanelIsEnabled.Mode = BindingMode.OneWay;
            NegativePanelIsEnabled.Converter = new ANDConverter();
            // Differs from the positive binding only in the arguments of the pitch converter. The
            // CyclicTrim condition is built the same way.
            NegativePanelIsEnabled.Bindings.Add(new Binding("UIValue") { Source = Global.Informations.GetRadioProperty(Radio.Pit), Converter = new ComparedConverter(true, false, -98) });
            NegativePanelIsEnabled.Bindings.Add(new Binding("SelectedValue") { ElementName = "CyclicTrim", Converter = new ComparedConverter(2, true, false, 2) });
            NegativePanel.SetBinding(Grid.IsEnabledProperty, NegativePanelIsEnabled);
            Global.setSetupSlider(Collect_Low_Scale);
            Global.setSetupSlider(Ale_Low_Trim);
            Global.setSetupSlider(Ele_Low_Trim);
            Global.setSetupSlider(Cyclic_Scale);

            // CyclicScalePanel depends only on the CyclicTrim selection, through a
            // ComparedConverter built with 1 where the trim panels use 2.
            Binding BindingCyclicScalePanel = new Binding("SelectedValue") { ElementName = "CyclicTrim", Converter = new ComparedConverter(1, true, false, 1) };
            CyclicScalePanel.SetBinding(Grid.IsEnabledProperty, BindingCyclicScalePanel);

            if (Global.Config.Locked)
            {
                Global.setBinding(LockPanel, Grid.IsEnabledProperty, Global.Config, "OnConnected", BindingMode.OneWay);
            }

            // Both packets use this layout: byte 0 is 11, byte 1 is 1, and bytes 2 to 5 hold a
            // float from BitConverter in the machine's byte order. For example, 1.0f on a
            // little-endian machine gives 00 00 80 3F.
            MeasureData = new byte[6];
            MeasureData[0] = 11;
            MeasureData[1] = 1;
            BitConverter.GetBytes(1.0f).CopyTo(MeasureData,2);

            NeutralData = new byte[6];
            NeutralData[0] = 11;
            NeutralData[1] = 1;
            BitConverter.GetBytes(0.0f).CopyTo(NeutralData, 2);
        }
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            Log.ToConsole(LogMsgType.Incoming,"Setup_Page5 Loaded");
            Global.Informations.Page = 11;
            // Every load resets which indicators are marked in use: the pitch input and the three
            // servo outputs are on, and the other inputs and outputs are off.
            Input_AIL.IsInUse = false;
            Input_ELE.IsInUse = false;
            Input_PIT.IsInUse = true;
            Input_RUD.IsInUse = false;
            Input_THR.IsInUse = false;
            Output_Servo1.IsInUse = true;
            Output_Servo2.IsInUse = true;
            Output_Servo3.IsInUse = true;
            Output_RUD.IsInUse = false;
            Output_THR.IsInUse = false;
            // Setting 0 before 2 makes the final assignment a real change of value even when the
            // control already held 2. Bindings on SelectedValue, such as the panel enable states,
            // are then re-evaluated.
            CyclicTrim.SelectedValue = 0f;
            CyclicTrim.SelectedValue = 2f;
        }
        private void Slider_UserValueChanged(object sender, RoutedEventArgs e)
        {
            Slider slider = (Slider)sender;
            // The slider's Name must match a member of the Setup enum, otherwise Enum.Parse
            // throws. The parse runs before the connection check, so a mismatched name fails even
            // offline.
            Setup id = (Setup)Enum.Parse(typeof(Setup), slider.Name);
            if (Global.commProcess == null || Global.Config.OnConnected == false) return;
            Log.ToConsole(LogMsgType.Outgoing,"Slider_UserValueChanged "+slider.Name +" : "+ slider.Value);
            // Sends only the one setup value named by the slider. The log line is written only
            // when a send follows.
            Global.commProcess.UpdateSetupData(id);
        }
        #region Cyclic_Measure & High_Neutral
        private void Measure_Selected(object sender, RoutedEventArgs e)
        {
            // The pitch input is taken out of use even when disconnected; only the send depends on
            // the connection.
            Input_PIT.IsInUse = false;
            if (Global.commProcess == null || Global.Config.OnConnected == false) return;
            Global.commProcess.Update(Command.UpdateSetupData,MeasureData);
        }
        private void Reset_Selected(object sender, RoutedEventArgs e)
        {
            Input_PIT.IsInUse = false; 
            if (Global.commProcess == null || Global.Config.OnConnected == false) return;
            Global.commProcess.Update(Command.UpdateSetupData, NeutralData);
        }
        private void Release_Selected(object sender, RoutedEventArgs e)
        {
            Log.ToConsole(LogMsgType.Normal,"*******************Release_Selected");
            // Release puts the pitch input back in use, then sends the neutral packet, then
            // re-sends the stored Collect_High_Scale value.
            Input_PIT.IsInUse = true;
            if (Global.commProcess == null || Global.Config.OnConnected == false) return;
            Global.commProcess.Update(Command.UpdateSetupData, NeutralData);
            Global.commProcess.UpdateSetupData(Setup.Collect_High_Scale);
        }
        #endregion
        #region Reset Data
        private void btnPositiveReset_Click(object sender, RoutedEventArgs e)
        {
            Log.ToConsole(LogMsgType.Normal,"btn Positive Reset Click ");
            string Title = Global.xmlDocument.Document.SelectSingleNode("/Lang/Setup_5/Collective/PositiveResetTip/Title").InnerText;
            string Content = Global.xmlDocument.Document.SelectSingleNode("/Lang/Setup_5/Collective/PositiveResetTip/Content").InnerText;
            MessageBoxResult res = MessageBox.Show(Content, Title, MessageBoxButton.OKCancel, MessageBoxImage.Warning);
            if (res == MessageBoxResult.Cancel) return;
            // Forces CyclicTrim to 2, the value that the panel converters are built with. The
            // three high-side values are then cleared locally, and they are sent to the other side
            // only when connected.
            CyclicTrim.SelectedValue = 2f;
            Global.Informations.GetSetupDataProperty(Setup.Collect_High_Scale).Clear();
            Global.Informations.GetSetupDataProperty(Setup.Ale_High_Trim).Clear();
            Global.Informations.GetSetupDataProperty(Setup.Ele_High_Trim).Clear();
            if (Global.commProcess == null || Global.Config.OnConnected == false) return;
            Global.commProcess.UpdateSetupData(Setup.Collect_High_Scale);
            Global.commProcess.UpdateSetupData(Setup.Ale_High_Trim);
            Global.commProcess.UpdateSetupData(Setup.Ele_High_Trim);
        }
        private void btnNegativeReset_Click(object sender, RoutedEventArgs e)
        {
            Log.ToConsole(LogMsgType.Normal,"btn Negative Reset Click ");
            string Title = Global.xmlDocument.Document.SelectSingleNode("/Lang/Setup_5/Collective/NegativeResetTip/Title").InnerText;
            string Content = Global.xmlDocument.Document.SelectSingleNode("/Lang/Setup_5/Collective/NegativeResetTip/Content").InnerText;
            MessageBoxResult res = MessageBox.Show(Content, Title, MessageBoxButton.OKCancel, MessageBoxImage.Warning);
            if (res == MessageBoxResult.Cancel) return;
            // Same sequence as the positive reset, applied to the three low-side values.
            CyclicTrim.SelectedValue = 2f;
            Global.Informations.GetSetupDataProperty(Setup.Collect_Low_Scale).Clear();
            Global.Informations.GetSetupDataProperty(Setup.Ale_Low_Trim).Clear();
            Global.Informations.GetSetupDataProperty(Setup.Ele_Low_Trim).Clear();
            if (Global.commProcess == null || Global.Config.OnConnected == false) return;
            Global.commProcess.UpdateSetupData(Setup.Collect_Low_Scale);
            Global.commProcess.UpdateSetupData(Setup.Ale_Low_Trim);
            Global.commProcess.UpdateSetupData(Setup.Ele_Low_Trim);
        }

        #endregion
    }
}
