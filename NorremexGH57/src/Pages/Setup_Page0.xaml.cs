/*
 * Loads, saves and resets the whole set of setup data from one page. Opening reads a chosen file
 * into bytes and passes them to Global.RecoverDatas. Saving takes bytes from Global.BackupDatas
 * and writes them to a file. Resetting clears the setup data held in Global.Informations. After a
 * load or reset, the page pushes all setup data only while Global.commProcess exists and
 * Global.Config.OnConnected is true. Dialog filters and message texts come from the language XML
 * in Global.xmlDocument.
 */
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Microsoft.Win32;


namespace Norremex.GH57.Pages
{
    /// <summary>
    /// Setup_Page0.xaml 的交互逻辑
    /// </summary>
    public partial class Setup_Page0 : Page
    {
        public Setup_Page0()
        {
            InitializeComponent();
            // In locked mode, LockPanel is enabled only while a connection is up, through a
            // one-way binding on OnConnected. Without Locked the panel keeps its default enabled
            // state.
            if (Global.Config.Locked)
            {
                Global.setBinding(LockPanel, Grid.IsEnabledProperty, Global.Config, "OnConnected", BindingMode.OneWay);
            }
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            Log.ToConsole(LogMsgType.Incoming,"Setup_Page0 Loaded");
            // Publishes this page's number to the shared Global.Informations state on every load.
            Global.Informations.Page = 2;
        }
        private void btnSetupOpen_Click(object sender, RoutedEventArgs e)
        {
            Log.ToConsole(LogMsgType.Normal,"btnSetupOpen_Click");
            string Title, Content;
            OpenFileDialog dialog = new OpenFileDialog();
            // Open and save read the same filter node from the language file, so both dialogs
            // offer the same file types.
            dialog.Filter = Global.xmlDocument.Document.SelectSingleNode("/Lang/Setup_0/SetupFilter").InnerText;
            if (dialog.ShowDialog() == true)
            {
                string FileName = dialog.FileName;
                FileStream iStream = File.OpenRead(FileName);
                BinaryReader binRead = new BinaryReader(iStream);
                // The whole file is read into one buffer before parsing. Closing the reader also
                // closes the underlying file stream.
                byte[] buffer = binRead.ReadBytes((int)iStream.Length);
                binRead.Close();
                FileRecoveryState State = Global.RecoverDatas(DataType.SetupData,buffer);
                // The result is treated as flags: any set FileFormatFailed bit stops with the
                // format message. The version message appears only when the state equals
                // UnSupportedVersion exactly.
                if ((State & FileRecoveryState.FileFormatFailed) != 0)
                {
                    Title = "";
                    Content = Global.xmlDocument.Document.SelectSingleNode("/Lang/App/IncorrectFormatTip").InnerText;
                    MessageBox.Show(Content, Title, MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }
                else if(State == FileRecoveryState.UnSupportedVersion)
                {
                    Title = "";
                    Content = Global.xmlDocument.Document.SelectSingleNode("/Lang/App/UnSupportedVersionTip").InnerText;
                    MessageBox.Show(Content, Title, MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }
                // From here on, when disconnected or without a comm object, nothing is sent and
                // the success tip is skipped, although RecoverDatas has already run.
                if (Global.commProcess == null || Global.Config.OnConnected == false) return;
                // The recovered values are pushed before the request for all setup data is sent.
                Global.commProcess.UpdateAllSetupData();
                Global.commProcess.AskAllSetupData();
                Title = "";
                Content = Global.xmlDocument.Document.SelectSingleNode("/Lang/App/OpenSuccessTip").InnerText;
                MessageBox.Show(Content, Title, MessageBoxButton.OK, MessageBoxImage.Information);
            } 
        }
        private void btnSetupSave_Click(object sender, RoutedEventArgs e)
        {
            Log.ToConsole(LogMsgType.Normal,"btnSetupSave_Click");
            // When connected, a request for all setup data is sent before BackupDatas takes its
            // snapshot. Offline, the locally held data is saved as it is.
            if (Global.Config.OnConnected) Global.commProcess.AskAllSetupData();
           
            byte[] data = Global.BackupDatas(DataType.SetupData);
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Filter = Global.xmlDocument.Document.SelectSingleNode("/Lang/Setup_0/SetupFilter").InnerText;
            // The backup bytes are built before the dialog opens, so they are computed even when
            // the user cancels. Only a confirmed file name leads to writing.
            if (dialog.ShowDialog() == true)
            {
                string FileName = dialog.FileName;
                FileStream oStream = File.Create(FileName);
                BinaryWriter binWrite = new BinaryWriter(oStream);
                binWrite.Write(data);
                // Closing the writer closes the stream too, so the following Close on the stream
                // has no further effect.
                binWrite.Close();
                oStream.Close();
                string Title = "";
                string Content = Global.xmlDocument.Document.SelectSingleNode("/Lang/App/SaveSuccessTip").InnerText;
                MessageBox.Show(Content, Title, MessageBoxButton.OK, MessageBoxImage.Information);
            }
        }
        private void btnSetupReset_Click(object sender, RoutedEventArgs e)
        {
            Log.ToConsole(LogMsgType.Normal,"btn Setup Reset Click ");
            string Title = Global.xmlDocument.Document.SelectSingleNode("/Lang/Setup_0/ResetTip/Title").InnerText;
            string Content = Global.xmlDocument.Document.SelectSingleNode("/Lang/Setup_0/ResetTip/Content").InnerText;
            MessageBoxResult res = MessageBox.Show(Content, Title, MessageBoxButton.OKCancel, MessageBoxImage.Warning);
            // Data is cleared only after the user confirms the warning.
            if (res == MessageBoxResult.Cancel) return;
            {
                // Local data is cleared first and stays cleared, even when the early return below
                // skips both the send and the success tip.
                Global.Informations.ClearSetupDatas();
                if (Global.commProcess == null || Global.Config.OnConnected == false) return;
                Global.commProcess.UpdateAllSetupData();
                Title = "";
                Content = Global.xmlDocument.Document.SelectSingleNode("/Lang/App/SetupResetSuccessTip").InnerText;
                MessageBox.Show(Content, Title, MessageBoxButton.OK, MessageBoxImage.Information);
            }
        }

    }
}
