/*
 * Binds the window's menu frame, content frame and status elements to the shared Global config and
 * information objects, then runs a search-and-verify loop for a serial device. Window_Loaded
 * enters the cycle through loseConnected, which stops polling, closes any open port, clears device
 * information and starts the 1 s search timer. Each tick either launches a background thread
 * running comPortExist, which opens the first matching serial port and creates Global.commProcess,
 * or, once ConnState is set, runs InformationVerify on the UI thread. In application mode, success
 * stops searching and starts the 120 ms poll timer. The Communicator is handed loseConnected and
 * DeviceRemove as callbacks, so a lost or removed device restarts the cycle.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Xml.XPath;
using System.Windows.Threading;
using System.Threading;

using Norremex.Communication;
using Norremex.GH57.Pages;

using System.Management;

namespace Norremex.GH57
{
    /// <summary>
    /// MainWindow.xaml 的互動邏輯
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Assigned by the search thread in comPortExist and closed by loseConnected or by a failed
        /// verification; null until the first device is found.
        /// </summary>
        private Communicator comm = null;

        /// <summary>
        /// Both page arrays are indexed by Main_PageNo through SwitchConverter (0 home, 1 param, 2
        /// setup), and their pages are created once and reused on every switch.
        /// </summary>
        private System.Windows.Controls.Page[] menu_page = null;
        private System.Windows.Controls.Page[] content_page = null;

        /// <summary>
        /// Set by the background search thread and read by the search timer tick; true only means a
        /// port was opened, not that the device passed verification.
        /// </summary>
        private bool ConnState; // 連線後狀態,若連線正常才有型號與裝置ID

        private DispatcherTimer SearchDeviceTimer;
        private DispatcherTimer CommunicatorTimer;

        /// <summary>
        /// Kept so each search can build a new Thread from it, because a Thread that has finished
        /// cannot be started again.
        /// </summary>
        private ThreadStart SearchDeviceThreadStart;
        private Thread SearchDeviceThread;

        public MainWindow()
        {
            Global.CulturesHelper = new Norremex.Languages.CulturesHelper();//xml language provider
            Global.xmlDocument = (XmlDataProvider)this.FindResource("xmlLanguageProvider");

            InitializeComponent();
            Log.LogState = false;       // 關閉log輸出開關

            // Clearing these gestures stops keys such as Backspace or Alt+Left from navigating the
            // frames backwards.
            NavigationCommands.BrowseBack.InputGestures.Clear();
            menu_page = new Page[] { new MenuHome_Page(), new MenuParam_Page(), new MenuSetup_Page() }; // 定義按下home,內容更新為child frame的page
            content_page = new Page[] { new Home_Page(), new Param_Page(), new Setup_Page() };  // 定義child frame的page
                        
            // The menu and content frames bind to the same Main_PageNo, so a single assignment
            // switches both together.
            Global.setBinding(this.frmMenu, ContentControl.ContentProperty, Global.Config, "Main_PageNo", BindingMode.OneWay, new Converters.SwitchConverter(menu_page));
            Global.setBinding(this.state, ContentControl.ContentProperty, Global.Informations, "FwVersion", BindingMode.OneWay, new Converters.ToVersionConverter("V"));
            // The tooltip uses its own converter instance with an extra argument of 3, so it can
            // format FwVersion differently from the label.
            Global.setBinding(this.state, FrameworkElement.ToolTipProperty, Global.Informations, "FwVersion", BindingMode.OneWay, new Converters.ToVersionConverter("V", 3));
            Global.setBinding(this.SwVersion, TextBlock.TextProperty, Global.Informations, "SwVersion", BindingMode.OneWay, new Converters.ToVersionConverter("Version ", 3));
            Global.setBinding(this.frmContent, ContentControl.ContentProperty, Global.Config, "Main_PageNo", BindingMode.OneWay, new Converters.SwitchConverter(content_page));
            Global.setBinding(this.SearchingPanel, VisibilityProperty, Global.Config, "SearchingPanelVisibility", BindingMode.OneWay);
            Global.setBinding(this.state, VisibilityProperty, Global.Config, "FwVersionPanelVisibility", BindingMode.OneWay);
            
            SearchDeviceTimer = new DispatcherTimer();
            SearchDeviceTimer.Interval = new TimeSpan(0, 0, 0, 0, 1000); //1s
            SearchDeviceTimer.Tick += new EventHandler(SearchDeviceTimer_Tick);

            SearchDeviceThreadStart = new ThreadStart(comPortExist);
            // This first thread is never started; being unstarted, it is not alive, so the first
            // search tick replaces it with a new one.
            SearchDeviceThread = new Thread(SearchDeviceThreadStart);
                        
            CommunicatorTimer = new DispatcherTimer();
            // Polling starts only after InformationVerify succeeds in application mode and stops
            // in loseConnected.
            CommunicatorTimer.Interval = new TimeSpan(0, 0, 0, 0, 120); //0.12s
            CommunicatorTimer.Tick += new EventHandler(CommunicatorTimer_Tick);
        }

        private void grdWindowTitle_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void btnMaximize_Click(object sender, RoutedEventArgs e)
        {
            this.WindowState = this.WindowState != System.Windows.WindowState.Maximized ? System.Windows.WindowState.Maximized : System.Windows.WindowState.Normal;
        }

        private void btnMinimize_Click(object sender, RoutedEventArgs e)
        {
            this.WindowState = System.Windows.WindowState.Minimized;
        }

        private void HomeButton_Click(object sender, RoutedEventArgs e)
        {
            Global.Config.Main_PageNo = 0; // 當按下home button 回到page home 畫面
        }

        private void AboutButton_Click(object sender, RoutedEventArgs e)
        {
            fbAbout.IsOpen = true;
        }       

        private void Window_ContentRendered(object sender, EventArgs e)
        {            
            Log.ToConsole(LogMsgType.Normal, "************* 開始運行 ************* at Window_ContentRendered");            
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            Log.ToConsole(LogMsgType.Normal, "************* 開始運行 ************* at Window_Loaded");
            loseConnected();
        }                
        
        public void SearchDeviceTimer_Tick(object sender, EventArgs e)
        {
            Log.ToConsole(LogMsgType.Incoming, "搜尋計時器觸發");

            // A port is open, so the device is checked here on the UI thread.
            if (this.ConnState) // 前面搜尋執行緒,CommPort搜尋到正常連接裝置,則重讀讀值
            {
                Log.ToConsole(LogMsgType.Incoming, "搜尋到裝置並連接成功");

                // 連接成功後,判斷FW.VER 是不是與執行同一版本
                if (this.InformationVerify())
                {
                    // Polling was already started inside InformationVerify, so searching can stop.
                    this.SearchDeviceTimer.Stop();
                }
                else
                {
                    // The search timer keeps running, so the next tick sees ConnState false and
                    // starts a fresh search thread.
                    this.ConnState = false;
                    if (this.comm != null) this.comm.Close();
                }
            }
            else
            {
                // 在未搜尋到有連結裝置的狀態下會持續進行搜尋等候
                Log.ToConsole(LogMsgType.Incoming, "準備判斷上一個搜尋是否結束");
                // Skipping the tick while the previous thread still runs keeps at most one search
                // thread active.
                if (this.SearchDeviceThread.IsAlive || this.SearchDeviceThread.ThreadState.Equals(ThreadState.Running))
                {                    
                    Log.ToConsole(LogMsgType.Incoming, "上一個時間點的搜尋持續中");
                    return;
                }
                else
                {                    
                    Log.ToConsole(LogMsgType.Incoming, "上一個搜尋是否結束, 開始新的搜尋");                    
                    this.SearchDeviceThread = new Thread(SearchDeviceThreadStart); // 如果是已經執行過的移除改為一個新的thread
                    this.SearchDeviceThread.Start();
                }
            }
        }

        public void CommunicatorTimer_Tick(object sender, EventArgs e)
        {
            // Uses the CommunicationProcess that comPortExist built around the current port.
            Global.commProcess.AskRadios();
        }

        private void SearchStart()
        {
            // Repeated calls while a search is running do nothing, so the timer is never started
            // twice.
            if (this.SearchDeviceTimer.IsEnabled) return;

            this.ConnState = false;
            this.SearchDeviceTimer.Start();
        }

        public void loseConnected()
        {
            // 1. 關閉Timer
            // 2. 清除連線狀態
            // 3. 繼續搜尋

            ConnState = false;
            Log.ToConsole(LogMsgType.Normal, "loseConnected");

            // When OnConnected was already false, for example on the first call from
            // Window_Loaded, an error line is logged instead.
            if (Global.Config.OnConnected) Global.Config.OnConnected = false;
            else Log.ToConsole(LogMsgType.Error, "EEEEEEEEEEEOOOOOO");
            
            CommunicatorTimer.Stop();
            if (comm != null) comm.Close();
            // Clearing Informations also clears the version text bound to it.
            Global.Informations.Clear();
            SearchProcess();
        }

        public void SearchProcess()
        {
            Global.Config.SearchingPanelVisibility = Visibility.Visible;
            Global.Config.FwVersionPanelVisibility = Visibility.Collapsed;
            Log.ToConsole(LogMsgType.Incoming, "SearchProcess pass");
            this.SearchStart();
        }

        /// <summary>
        /// Returns true only when the device is ready. In boot mode, the reset must return false:
        /// null and true both yield false. This path hides the search panel but neither shows the
        /// version panel nor starts polling. In application mode, the version must match and both
        /// data reads must succeed.
        /// </summary>
        public bool InformationVerify()
        {
            BootState bootState = Global.commProcess.AskBootState();

            // Boot Mode
            if (BootState.Boot == bootState)
            {
                bool? OkFail = Global.commProcess.SendReset(BootState.Application);
                if (OkFail == null) return false;
                if ((bool)OkFail) return false;

                Global.Config.SearchingPanelVisibility = Visibility.Collapsed;

                return true;
            }

            // Application Mode
            if (BootState.Application == bootState)
            {
                // The UI source is sent before the version check, so it reaches the device even
                // when verification later fails.
                Global.commProcess.SendUISource(Global.Informations.UISource);

                // check FW Version
                bool? valid = checkFWVersion();
                if (valid == null) return false;
                if (!((bool)valid)) return false;

                // open application function!!
                if (Global.commProcess.AskAllParamData() && Global.commProcess.AskAllSetupData())
                {
                    Global.Config.OnConnected = true;

                    Global.Config.SearchingPanelVisibility = Visibility.Collapsed;
                    Global.Config.FwVersionPanelVisibility = Visibility.Visible;
                    
                    CommunicatorTimer.Start();

                    return true; // 確認版本,參數讀值,系統狀態狀態ok則顯示Page_Home                    
                }

                return false;
            }
            return false;
        }

        /// <summary>
        /// The result has three states: null when the version request gets no answer, true when the
        /// versions match and false when they differ.
        /// </summary>
        public bool? checkFWVersion()
        {            
            // (1) ask Information
            // current HW/FW version from VCM
            if (!Global.commProcess.AskVersion())
            {
                return null; // null 代表則判斷沒有收到相關指令(Timout)
            }

            // Only the first two elements are compared: software 1.2.5 against firmware 1.2.9
            // matches, while 1.3.x against 1.2.x does not.
            if (Global.Informations.SwVersion[0] == Global.Informations.FwVersion[0] && Global.Informations.SwVersion[1] == Global.Informations.FwVersion[1])
            {
                return true;
            }

            Log.ToConsole(LogMsgType.Warning, "版本不符");
            return false;
        }

        public void comPortExist()
        {
            Log.ToConsole (LogMsgType.Normal , "搜尋執行緒啟動"); // 執行一次後, 新的搜尋會產生新的Thread, 故確認
            
            // Only the first device found is used.
            SerialDevice[] serialDevices = Communicator.findSerialDevices(Global.Informations.UsbID);
                        
            if (serialDevices.Length == 0)
            {
                ConnState = false;
                Log.ToConsole(LogMsgType.Warning, "沒有搜尋到裝置");
                return;
            }
            
            comm = new Communicator(serialDevices[0].PortName, loseConnected, DeviceRemove);
            // On failure, ConnState stays false and the next tick searches again.
            if (!comm.Open())
            {
                Log.ToConsole(LogMsgType.Error, "有裝置卻無法開啟 COM Port");
                return;
            }
            // commProcess is replaced before ConnState is set, so the tick that sees ConnState
            // true works with the new port.
            Global.commProcess = new CommunicationProcess(comm);

            ConnState = true;
        }

        /// <summary>
        /// Routes a device-removal event into the same reset path as a lost connection.
        /// </summary>
        public void DeviceRemove(object sender, EventArrivedEventArgs e)
        {
            Log.ToConsole(LogMsgType.Warning, "偵測到拔除裝置...");
            loseConnected();
        }
    }
}
