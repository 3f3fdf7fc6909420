/*
 * Connects the setup controls to the shared setup data in Global.Informations and sends the user's
 * changes to the connected device through Global.commProcess. The constructor binds list boxes, a
 * combo box and a panel's visibility, and it binds a lock panel's enabled state when the
 * configuration is locked. The event handlers act only while commProcess exists and
 * Config.OnConnected is true. Dialog titles and texts come from the language XML in
 * Global.xmlDocument, looked up by fixed XPath.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Norremex.Converters;
using Norremex.Controls;
using Norremex.GH57.Struct;
using ListBox = System.Windows.Controls.ListBox;
using ComboBox = System.Windows.Controls.ComboBox;
using ListBoxItem = Norremex.Controls.ListBoxItem;
using MessageBox = System.Windows.MessageBox;

namespace Norremex.GH57.Pages
{
    /// <summary>
    /// Interaction logic for Setup_Page1.xaml
    /// </summary>
    public partial class Setup_Page1
    {
        public Setup_Page1()
        {
            InitializeComponent();

            // Global.setSetupListBox configures each list box. The box's Name must match a Setup
            // member, because the selection handler parses that name with Enum.Parse.
            Global.setSetupListBox(this.Receiver_Type);
            Global.setSetupListBox(this.Fail_Safe_Mode);
            Global.setBinding(this.ReceiverType2, ComboBox.SelectedValueProperty, Global.Informations.GetSetupDataProperty(Setup.ReceiverType2), "UIValue");

            // Visibility follows the Receiver_Type UIValue through ComparedConverter, which yields
            // Visible or Hidden. OneWay mode means the panel never writes back to the setup data.
            Binding binding = new Binding("UIValue")
                            {
                                Source = Global.Informations.GetSetupDataProperty(Setup.Receiver_Type),
                                Mode = BindingMode.OneWay,
                                Converter =
                                    new ComparedConverter(2, Visibility.Visible, Visibility.Hidden, 3)
                            };
            this.SatelliteBindingPanel.SetBinding(VisibilityProperty, binding);

            // LockPanel is enabled only while connected, and this binding is set only when the
            // configuration is locked; otherwise IsEnabled stays unbound.
            if (Global.Config.Locked)
            {
                Global.setBinding(this.LockPanel, IsEnabledProperty, Global.Config, "OnConnected", BindingMode.OneWay);
            }
        }

        #region EVENT
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            Log.ToConsole(LogMsgType.Incoming, "Setup_Page1 Loaded");
            // Records page 2 in the shared information, then marks the five inputs as in use and
            // the five outputs as not in use.
            Global.Informations.Page = 2;
            this.Input_AIL.IsInUse = true;
            this.Input_ELE.IsInUse = true;
            this.Input_PIT.IsInUse = true;
            this.Input_RUD.IsInUse = true;
            this.Input_THR.IsInUse = true;

            this.Output_Servo1.IsInUse = false;
            this.Output_Servo2.IsInUse = false;
            this.Output_Servo3.IsInUse = false;
            this.Output_RUD.IsInUse = false;
            this.Output_THR.IsInUse = false;
        }

        private void ListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var listBox = (ListBox)sender;
            // The control's name selects the Setup entry, so a name with no matching member makes
            // Enum.Parse throw.
            var setupData = (Setup)Enum.Parse(typeof(Setup), listBox.Name);
            if (Global.commProcess != null && Global.Config.OnConnected)
            {
                // SelectedValue must be a boxed float or the cast throws. The update is sent only
                // when the value equals the stored UIValue; otherwise the handler returns without
                // logging anything.
                if ((float)listBox.SelectedValue != Global.Informations.GetSetupDataProperty(setupData).UIValue)
                {
                    return;
                }
                Log.ToConsole(LogMsgType.Outgoing, "ListBox_SelectionChanged " + listBox.Name + " : " + listBox.SelectedValue);
                Global.commProcess.UpdateSetupData(setupData);
            }
        }

        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var comboBox = (ComboBox)sender;
            var setupData = (Setup)Enum.Parse(typeof(Setup), comboBox.Name);
            if (Global.commProcess != null && Global.Config.OnConnected)
            {
                // The combo box follows the same rule as the list box handler and sends only when
                // its selection equals the stored UIValue.
                if ((float)comboBox.SelectedValue != Global.Informations.GetSetupDataProperty(setupData).UIValue)
                {
                    return;
                }
                Log.ToConsole(LogMsgType.Outgoing, "ComboBox_SelectionChanged " + comboBox.Name + " : " + comboBox.SelectedValue);
                Global.commProcess.UpdateSetupData(setupData);
            }
        }

        private void btnBinding_Click(object sender, RoutedEventArgs e)
        {
            if (Global.commProcess != null && Global.Config.OnConnected)
            {
                // A null or false result ends the handler without a message; only a true result
                // shows the reset tip.
                bool? ret = Global.commProcess.sendBinding();
                if (ret == null || (bool)ret == false)
                {
                    return;
                }
                string title = Global.xmlDocument.Document.SelectSingleNode("/Lang/Setup_1/Binding/ResetTip/Title").InnerText;
                string content = Global.xmlDocument.Document.SelectSingleNode("/Lang/Setup_1/Binding/ResetTip/Content").InnerText;
                MessageBox.Show(content, title, MessageBoxButton.OK, MessageBoxImage.Information);
            }
        }

        private void ListBoxItem_Selected(object sender, RoutedEventArgs e)
        {
            var item = (ListBoxItem)sender;
            if (Global.commProcess != null && Global.Config.OnConnected)
            {
                // Selecting the fail-safe mode that is already stored skips the prompt and sends
                // nothing.
                if (Global.Informations.GetSetupDataProperty(Struct.Setup.Fail_Safe_Mode).UIValue == item.Value)
                {
                    return;
                }
                string title = Global.xmlDocument.Document.SelectSingleNode("/Lang/Setup_1/Fail_Safe_Mode/CustomStandbyTip/Title").InnerText;
                string content = Global.xmlDocument.Document.SelectSingleNode("/Lang/Setup_1/Fail_Safe_Mode/CustomStandbyTip/Content").InnerText;
                MessageBoxResult msgResult = MessageBox.Show(content, title, MessageBoxButton.OKCancel, MessageBoxImage.Information);
                // Cancelling deselects the item and marks the routed event handled, which stops it
                // reaching later handlers that do not ask for handled events.
                if (msgResult == MessageBoxResult.Cancel)
                {
                    item.IsSelected = false;
                    e.Handled = true;
                    return;
                }
                bool? ret = Global.commProcess.sendCustomFailSafe();
                // A null result counts as failure, the same as false: the error dialog is shown
                // and the item is deselected.
                if (ret == true)
                {
                    title = Global.xmlDocument.Document.SelectSingleNode("/Lang/Setup_1/Fail_Safe_Mode/CustomComplete/Title").InnerText;
                    content = Global.xmlDocument.Document.SelectSingleNode("/Lang/Setup_1/Fail_Safe_Mode/CustomComplete/Content").InnerText;
                    MessageBox.Show(content, title, MessageBoxButton.OK, MessageBoxImage.Information);
                }
                else
                {
                    title = Global.xmlDocument.Document.SelectSingleNode("/Lang/Setup_1/Fail_Safe_Mode/CustomFailed/Title").InnerText;
                    content = Global.xmlDocument.Document.SelectSingleNode("/Lang/Setup_1/Fail_Safe_Mode/CustomFailed/Content").InnerText;
                    MessageBox.Show(content, title, MessageBoxButton.OK, MessageBoxImage.Error);
                    item.IsSelected = false;
                    e.Handled = true;
                }
            }
        }
        #endregion
    }
}
