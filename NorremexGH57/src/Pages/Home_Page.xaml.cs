/*
 * Home page that enables its buttons from shared Config flags, navigates by writing page numbers
 * into Config, and manages the BT password. Resetting asks for confirmation with localized text
 * read from the XML language document, then sends 0 through commProcess. Setting a new password
 * checks the two entries, turns the four digits into four bytes, sends them, shows a success or
 * failure flyout, and then clears and closes the entry panel.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;


namespace Norremex.GH57.Pages{
    public partial class Home_Page : Page{
        public Home_Page() {
            InitializeComponent();
            // These one-way bindings let Config drive the buttons; the reset button is enabled
            // only while OnConnected is true.
            Global.setBinding( btnResetBTPW, IsEnabledProperty, Global.Config, "OnConnected", BindingMode.OneWay );
            Global.setBinding( btnParam, IsEnabledProperty, Global.Config, "btnParameterIsEnabled", BindingMode.OneWay );
            Global.setBinding( btnSetup, IsEnabledProperty, Global.Config, "btnSettingIsEnabled", BindingMode.OneWay );
        }
        
        // Event handler
        private void Page_Loaded( object sender, RoutedEventArgs e ) {
            Log.ToConsole( LogMsgType.Incoming, "Home_Page Loaded" );
            // Each load of the home page sets the page indexes back to 0, so the parameter and
            // setup sections open on their first page next time.
            Global.Informations.Page = 0;
            Global.Config.Param_PageNo = 0;
            Global.Config.Setup_PageNo = 0;
        }

        private void btnParam_Click( object sender, RoutedEventArgs e ) {
            // Main_PageNo is also bound two-way to the main menu list, so this changes the menu
            // selection too.
            Global.Config.Main_PageNo = 1;
        }
        
        private void btnSetup_Click( object sender, RoutedEventArgs e ) {
            Global.Config.Main_PageNo = 2;
        }

        //---------------- Reset BT Password ----------------//
        private void btnResetBTPW_Click( object sender, RoutedEventArgs e ) {
            // Without an existing comm process and a live connection, nothing is shown or sent.
            if ( Global.commProcess == null || !Global.Config.OnConnected ) return;
            
            string title   = Global.xmlDocument.Document.SelectSingleNode( "/Lang/Home/ResetBTPW/Tip/Title"   ).InnerText,
                   content = Global.xmlDocument.Document.SelectSingleNode( "/Lang/Home/ResetBTPW/Tip/Content" ).InnerText;
                                                      
            MessageBoxResult result = MessageBox.Show( content, title, MessageBoxButton.OKCancel, MessageBoxImage.Warning );
            if ( result == MessageBoxResult.Cancel ) return;
            
            Global.commProcess.SetPassword( 0 );
        }

        private void btnSetBTPW_Create_Click( object sender, RoutedEventArgs e ) {
            string text = pwEnterNew.Password;
            // Both entries must match and be exactly four characters long; otherwise the error
            // text is shown and nothing is sent.
            if ( text.Length != 4 || !text.Equals( pwConfirm.Password ) ){
                txtEnterFailed.Visibility = Visibility.Visible;
                return;
            }
            
            // convert to 4-byte
            int passwd;
            // NumberStyles.None rejects signs, spaces and separators, so only plain digits like
            // "0042" pass.
            if ( !int.TryParse( text, NumberStyles.None, CultureInfo.InvariantCulture, out passwd ) ) {
                txtEnterFailed.Visibility = Visibility.Visible;
                return;
            }
            byte[] bPasswd = new byte[4];
            // Digits fill the array from the last slot back, most significant first: "0042" gives
            // {0,0,4,2}, and the leading zeros survive.
            for ( int i = 3; i >= 0; i-- ) {
                bPasswd[i] = (byte)(passwd % 10);
                passwd /= 10;
            }
            
            bool? result = Global.commProcess.SetPassword( bPasswd );
            // A null result is treated as a failure.
            if ( result == true ) {
                fbSuccessed.IsOpen = true;
            } else {
                fbFailed.IsOpen = true;
            }
            btnResetBTPW_Close();
        }

        private void btnSetBTPW_Cancel_Click( object sender, RoutedEventArgs e ) {
            btnResetBTPW_Close();
        }

        /// <summary>
        /// When the reset button's enabled state changes, for example on disconnect, the open entry
        /// panel is cleared and closed.
        /// </summary>
        private void btnResetBTPW_IsEnabledChanged( object sender, DependencyPropertyChangedEventArgs e ) {
            btnResetBTPW_Close();
        }

       
        private void btnResetBTPW_Close() {
            pwEnterNew.Password = "";
            pwConfirm.Password  = "";
            fbBTPW.IsOpen = false;
            txtEnterFailed.Visibility = Visibility.Collapsed;
        }

        private void btnSuccessed_OK_Click( object sender, RoutedEventArgs e ) {
            fbSuccessed.IsOpen = false;
        }

        private void btnFailed_OK_Click( object sender, RoutedEventArgs e ) {
            fbFailed.IsOpen = false;
        }
    }
}
