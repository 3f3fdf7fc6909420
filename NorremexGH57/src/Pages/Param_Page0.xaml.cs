/*
 * Code-behind for a parameter page where the user can load a parameter set from a file, save the
 * current set to a file, or reset it. Loading reads the whole file into a byte array and passes it
 * to Global.RecoverDatas. Saving writes the output of Global.BackupDatas to the file unchanged.
 * After a good load or a reset, the data is sent to the device through Global.commProcess, but
 * only while Global.Config.OnConnected is true. Dialog texts and the file filter are read from
 * node paths in Global.xmlDocument.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Norremex.Converters;

using Norremex.GH57.Struct;
using Norremex.Controls;
using System.Windows.Threading;
using Norremex.GH57;

namespace Norremex.GH57.Pages
{
    public partial class Param_Page0 : Page
    {
        public Param_Page0()
        {
            InitializeComponent();


            // Only when the config is locked does LockPanel get a one-way IsEnabled binding to
            // OnConnected, which disables it while disconnected.
            if (Global.Config.Locked)
                Global.setBinding(LockPanel, Page.IsEnabledProperty, Global.Config, "OnConnected", BindingMode.OneWay);
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            Log.ToConsole(LogMsgType.Incoming, "Param_Page0 Loaded");
            // Marks this page as the current one by setting the shared Page value to 0.
            Global.Informations.Page = 0f;
        }


        private void btnParamOpen_Click(object sender, RoutedEventArgs e)
        {
            Log.ToConsole(LogMsgType.Normal, "btnParamOpen_Click");

            string caption;
            string msg;

            var dlg = new Microsoft.Win32.OpenFileDialog();
            dlg.Filter = Global.xmlDocument.Document.SelectSingleNode("/Lang/Param_0/ParamFilter").InnerText;

            if (dlg.ShowDialog() == true)
            {
                var fileName = dlg.FileName;
                var fileStream = System.IO.File.OpenRead(fileName);
                var reader = new System.IO.BinaryReader(fileStream);
                // Reads the whole file into one buffer; the stream length is cast to int for
                // ReadBytes.
                var buffer = reader.ReadBytes((int)fileStream.Length);

                reader.Close();
                fileStream.Close();

                var errorCode = Global.RecoverDatas(DataType.ParamData, buffer);

                // FileFormatFailed is tested as a flag bit, so it takes priority over any other
                // bits set with it. UnSupportedVersion is reported only when it is the exact
                // result.
                if ((errorCode & FileRecoveryState.FileFormatFailed) != 0)
                {
                    caption = "";
                    msg = Global.xmlDocument.Document.SelectSingleNode("/Lang/App/IncorrectFormatTip").InnerText;
                    MessageBox.Show(msg, caption, MessageBoxButton.OK, MessageBoxImage.Information);
                }
                else if (errorCode == FileRecoveryState.UnSupportedVersion)
                {
                    caption = "";
                    msg = Global.xmlDocument.Document.SelectSingleNode("/Lang/App/UnSupportedVersionTip").InnerText;
                    System.Windows.MessageBox.Show(msg, caption, MessageBoxButton.OK, MessageBoxImage.Information);
                }
                else
                {
                    // When there is no connection, the recovered data stays local and no success
                    // message is shown.
                    if (Global.commProcess == null || !Global.Config.OnConnected)
                        return;

                    // Sends every recovered parameter to the device, then asks for all of them
                    // back.
                    Global.commProcess.UpdateAllParamData();
                    Global.commProcess.AskAllParamData();

                    caption = "";
                    msg = Global.xmlDocument.Document.SelectSingleNode("/Lang/App/OpenSuccessTip").InnerText;
                    MessageBox.Show(msg, caption, MessageBoxButton.OK, MessageBoxImage.Information);
                }
            }
        }

        private void btnParamSave_Click(object sender, RoutedEventArgs e)
        {
            Log.ToConsole(LogMsgType.Normal, "btnParamSave_Click");

            // When connected, a read of all parameters is requested before the backup buffer is
            // built.
            if(Global.Config.OnConnected)
                Global.commProcess.AskAllParamData();
            
            // The buffer is built before the dialog opens, so cancelling the dialog leaves it
            // unused.
            var buffer = Global.BackupDatas(DataType.ParamData);

            var dlg = new Microsoft.Win32.SaveFileDialog();
            dlg.Filter = Global.xmlDocument.Document.SelectSingleNode("/Lang/Param_0/ParamFilter").InnerText;

            if (dlg.ShowDialog() == true)
            {
                var fileName = dlg.FileName;

                // File.Create overwrites any existing file with the chosen name.
                var fileStream = System.IO.File.Create(fileName);
                var writer = new System.IO.BinaryWriter(fileStream);
                writer.Write(buffer);
                writer.Close();
                fileStream.Close();

                var caption = "";
                var msg = Global.xmlDocument.Document.SelectSingleNode("/Lang/App/SaveSuccessTip").InnerText;
                MessageBox.Show(msg, caption, MessageBoxButton.OK, MessageBoxImage.Information);
            }

        }

        private void btnParamReset_Click(object sender, RoutedEventArgs e)
        {
            Log.ToConsole(LogMsgType.Normal, "btn Param Reset Click ");

            var caption = Global.xmlDocument.Document.SelectSingleNode("/Lang/Param_0/ResetTip/Title").InnerText;
            var msg = Global.xmlDocument.Document.SelectSingleNode("/Lang/Param_0/ResetTip/Content").InnerText;
            var button = MessageBox.Show(msg, caption, MessageBoxButton.OKCancel, MessageBoxImage.Warning);

            if (button == MessageBoxResult.Cancel)
                return;

            // Local parameter data is cleared even when disconnected. The upload and the success
            // message happen only while connected.
            Global.Informations.ClearParamDatas();

            if (Global.commProcess == null || !Global.Config.OnConnected)
                return;

            Global.commProcess.UpdateAllParamData();

            caption = "";
            msg = Global.xmlDocument.Document.SelectSingleNode("/Lang/App/ParamResetSuccessTip").InnerText;
            MessageBox.Show(msg, caption, MessageBoxButton.OK, MessageBoxImage.Information);
        }

    }
}
