/*
 * Holds shared UI state for WPF data binding: fonts, a lock flag, the connection flag, three page
 * numbers, two button-enable flags and five panel visibilities. Each public setter stores its
 * value and then raises PropertyChanged with the property's name. It does so even when the value
 * is unchanged. Setup_Page4 binds LockPanel.IsEnabled to OnConnected, and the pages check
 * OnConnected before sending to the device. The constructor shows the home panel and collapses
 * three others.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.ComponentModel;

namespace Norremex.GH57.Struct
{
    class Configuration : INotifyPropertyChanged
    {
        /// <summary>
        /// Both fonts start as the same family but as separate instances, so either one can be
        /// replaced without affecting the other.
        /// </summary>
        private FontFamily fontFamily = new FontFamily("Microsoft JhengHei");

        private FontFamily homeFontFamily = new FontFamily("Microsoft JhengHei");

        /// <summary>
        /// Starts true; Setup_Page4 reads it in its constructor to decide whether to bind LockPanel
        /// to OnConnected.
        /// </summary>
        private bool locked = true;

        // Info:0722024918 - Request Read All data should disable some buttons
        private bool _btnParameterIsEnabled = true;
        private bool _btnSettingIsEnabled = true;

        /// <summary>
        /// Starts false, so the handlers on the setup pages send nothing until this is set true.
        /// </summary>
        private bool onConnected = false;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The string passed in must equal the property's name exactly, or a bound control will not
        /// refresh; with no subscribers nothing is raised.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public FontFamily FontFamily
        {
            get
            {
                return fontFamily;
            }
            set
            {
                // No equality check: assigning the same value still raises PropertyChanged, so
                // bound targets update again.
                fontFamily = value;
                OnPropertyChanged("FontFamily");
            }
        }
        public FontFamily HomeFontFamily
        {
            get
            {
                return homeFontFamily;
            }
            set
            {
                homeFontFamily = value;
                OnPropertyChanged("HomeFontFamily");
            }
        }
        public bool Locked
        {
            get
            {
                return locked;
            }
            set
            {
                locked = value;
                OnPropertyChanged("Locked");
            }
        }
        public bool OnConnected
        {
            get 
            { 
                return onConnected; 
            }
            set 
            { 
                onConnected = value;
                OnPropertyChanged("OnConnected");
            }
        }

        /// <summary>
        /// Page numbers are stored as float and start at 0 until set.
        /// </summary>
        private float _Main_PageNo;
        private float _Param_PageNo;
        private float _Setup_PageNo;
        public float Main_PageNo
        {
            get
            {
                return _Main_PageNo;
            }
            set
            {
                this._Main_PageNo = value;
                OnPropertyChanged("Main_PageNo");
            }
        }
        public float Param_PageNo
        {
            get
            {
                return _Param_PageNo;
            }
            set
            {
                this._Param_PageNo = value;
                OnPropertyChanged("Param_PageNo");
            }
        }
        public float Setup_PageNo
        {
            get
            {
                return _Setup_PageNo;
            }
            set
            {
                this._Setup_PageNo = value;
                OnPropertyChanged("Setup_PageNo");
            }
        }

        // Info:0722024918 - Request Read All data should disable some buttons
        public bool btnParameterIsEnabled
        {
            get
            {
                return _btnParameterIsEnabled;
            }
            set
            {
                _btnParameterIsEnabled = value;
                OnPropertyChanged("btnParameterIsEnabled");
            }
        }
        /// <summary>
        /// Paired with btnParameterIsEnabled; both start true and raise PropertyChanged when set.
        /// </summary>
        public bool btnSettingIsEnabled
        {
            get
            {
                return _btnSettingIsEnabled;
            }
            set
            {
                _btnSettingIsEnabled = value;
                OnPropertyChanged("btnSettingIsEnabled");
            }
        }

        /// <summary>
        /// fwVersionPanelVisibility is not set here, so it keeps the Visibility default of 0, which
        /// is Visible.
        /// </summary>
        public Configuration()
        {
            homePanelVisibility = Visibility.Visible;
            disclaimerPanelVisibility = Visibility.Collapsed;
            setBTPWPanelVisibility = Visibility.Collapsed;
            searchingPanelVisibility = Visibility.Collapsed;
        }

        private Visibility homePanelVisibility;
        public Visibility HomePanelVisibility
        {
            get
            {
                return homePanelVisibility;
            }
            set
            {
                homePanelVisibility = value;
                OnPropertyChanged("HomePanelVisibility");
            }
        }

        private Visibility disclaimerPanelVisibility;
        public Visibility DisclaimerPanelVisibility
        {
            get
            {
                return disclaimerPanelVisibility;
            }
            set
            {
                disclaimerPanelVisibility = value;
                OnPropertyChanged("DisclaimerPanelVisibility");
            }
        }

        private Visibility setBTPWPanelVisibility;
        public Visibility SetBTPWPanelVisibility
        {
            get
            {
                return setBTPWPanelVisibility;
            }
            set
            {
                setBTPWPanelVisibility = value;
                OnPropertyChanged("SetBTPWPanelVisibility");
            }
        }

        private Visibility searchingPanelVisibility;
        public Visibility SearchingPanelVisibility
        {
            get
            {
                return searchingPanelVisibility;
            }
            set
            {
                searchingPanelVisibility = value;
                OnPropertyChanged("SearchingPanelVisibility");
            }
        }

        /// <summary>
        /// Left at its default of Visible at construction, unlike the three collapsed panels above.
        /// </summary>
        private Visibility fwVersionPanelVisibility;
        public Visibility FwVersionPanelVisibility
        {
            get
            {
                return fwVersionPanelVisibility;
            }
            set
            {
                fwVersionPanelVisibility = value;
                OnPropertyChanged("FwVersionPanelVisibility");
            }
        }
    }
}
