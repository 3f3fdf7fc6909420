/*
 * Sets up a page for the swash type and pitch direction lists, and passes a changed list selection
 * to Global.commProcess.UpdateSetupData. A frame shows one of five sub-pages, chosen through a
 * converter from the swash type setting's UIValue. On load the page records page number 8 and
 * flags the pitch input and three servo outputs as in use. Selection changes are ignored while
 * disconnected or while the list differs from the stored UI value.
 */
using System;
using System.Windows.Controls;

namespace Norremex.GH57.Pages
{
    /// <summary>
    /// Setup_Page3.xaml の相互作用ロジック
    /// </summary>
    public partial class Setup_Page3 : Page
    {

        /// <summary>
        /// The sub-pages are created once per page instance and handed to the converter that fills
        /// frmSwashType.
        /// </summary>
        Page[] page = {
                          new Setup_Page3_0(),
                          new Setup_Page3_1(),
                          new Setup_Page3_2(),
                          new Setup_Page3_3(),
                          new Setup_Page3_4()
                      };

        public Setup_Page3()
        {
            InitializeComponent();

            Global.setSetupListBox(this.Swash_Type);
            Global.setSetupListBox(this.Pit_Dir);

            // アイテムロック
            if (Global.Config.Locked)
            {
                // 接続中のみ操作可能（コントロールロック解除時はロックしない）
                Global.setBinding(LockPanel, Page.IsEnabledProperty, Global.Config, "OnConnected", System.Windows.Data.BindingMode.OneWay);
            }

            // A one-way binding, so frame content follows the swash type setting but never writes
            // back to it.
            Global.setBinding(this.frmSwashType, Frame.ContentProperty, Global.Informations.GetSetupDataProperty(Struct.Setup.Swash_Type), "UIValue", System.Windows.Data.BindingMode.OneWay, new Converters.SwitchConverter(page));
        }


        /// <summary>
        /// ロード後
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Page_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            Log.ToConsole(LogMsgType.Incoming, "Setup_Page3 Loaded");
            Global.Informations.Page = 8;

            Input_AIL.IsInUse = false;
            Input_ELE.IsInUse = false;
            Input_PIT.IsInUse = true;
            Input_RUD.IsInUse = false;
            Input_THR.IsInUse = false;

            // Only the pitch input and the three servo outputs are marked in use.
            Output_Servo1.IsInUse = true;
            Output_Servo2.IsInUse = true;
            Output_Servo3.IsInUse = true;
            Output_RUD.IsInUse = false;
            Output_THR.IsInUse = false;
        }

        private void ListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            System.Windows.Controls.ListBox listBox = (System.Windows.Controls.ListBox)sender;
            // Enum.Parse throws if a list's Name is not a Setup member, so each list must be named
            // after one.
            Norremex.GH57.Struct.Setup setup = (Norremex.GH57.Struct.Setup)System.Enum.Parse(typeof(Norremex.GH57.Struct.Setup), listBox.Name);

            // 未接続時は処理を行わない
            if (Global.commProcess == null || !Global.Config.OnConnected)
            {
                return;
            }

            // 未初期化時（UIと同期していない状態）は処理を行わない
            if ((float)listBox.SelectedValue != Global.Informations.GetSetupDataProperty(setup).UIValue)
            {
                // The disconnected check runs first, so this (float) unboxing cast is only reached
                // while connected. It throws unless SelectedValue holds a boxed float.
                return;
            }


            Log.ToConsole(LogMsgType.Outgoing, "ListBox_SelectionChanged " + listBox.Name + " : " + listBox.SelectedValue);

            // 設定値を送信
            Global.commProcess.UpdateSetupData(setup);
        }
    }
}
