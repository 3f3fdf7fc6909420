/*
 * Code-behind for a parameter page with a single slider, Governor_Gain. The constructor registers
 * the slider through Global.setParamSlider. When the config is locked, the constructor also ties
 * LockPanel's enabled state to Config.OnConnected. A slider change is matched to a Struct.Param
 * member by the control's name and is sent through commProcess only while connected. The reset
 * button asks for confirmation and clears the local value. If connected, it then uploads every
 * parameter and asks for all of them back.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Norremex.GH57;

namespace Norremex.GH57.Pages
{
    /// <summary>
    /// Param_Page3.xaml 的交互逻辑
    /// </summary>
    public partial class Param_Page3 : Page
    {
        public Param_Page3()
        {
            InitializeComponent();

            Global.setParamSlider(Governor_Gain);

            if (Global.Config.Locked)
            {
                Global.setBinding(LockPanel, Grid.IsEnabledProperty, Global.Config, "OnConnected", BindingMode.OneWay);
            }
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            Log.ToConsole(LogMsgType.Incoming, "Param_Page3 Loaded");
            Global.Informations.Page = Global.Page.Param_Page3;
        }

        private void Slider_UserValueChanged(object sender, RoutedEventArgs e)
        {
            Slider Change = (Slider)sender;
            // The slider's Name must match a Struct.Param member exactly, or Enum.Parse throws.
            var p = (Norremex.GH57.Struct.Param)Enum.Parse(typeof(Norremex.GH57.Struct.Param), Change.Name);
            Log.ToConsole(LogMsgType.Outgoing, "Slider_UserValueChanged " + Change.Name + " : " + Change.Value);
            if (Global.commProcess == null || !Global.Config.OnConnected) return;
            Global.commProcess.UpdateParamData(p);
        }

        private void btnReset_Click(object sender, RoutedEventArgs e)
        {
            Log.ToConsole(LogMsgType.Normal, "btn Cyclic Reset Click ");

            string title = Global.xmlDocument.Document.SelectSingleNode("/Lang/Param_3/ResetTip/Title").InnerText;
            string content = Global.xmlDocument.Document.SelectSingleNode("/Lang/Param_3/ResetTip/Content").InnerText;
            MessageBoxResult RecheckResult = MessageBox.Show(content, title, MessageBoxButton.OKCancel, MessageBoxImage.Exclamation);
            if (RecheckResult == MessageBoxResult.Cancel) return;

            // The local clear happens even when offline; only the upload and the read-back below
            // need a connection.
            Global.Informations.GetParamDataProperty(Norremex.GH57.Struct.Param.Governor_Gain).Clear();

            if (Global.commProcess == null || !Global.Config.OnConnected) return;

            Global.commProcess.UpdateAllParamData();
            // The read-back is requested after the upload, so the values that come back reflect
            // what was just sent.
            Global.commProcess.AskAllParamData();

        }
    }
}
