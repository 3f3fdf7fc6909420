/*
 * Hosts four parameter sub-pages in Param_Frame. The frame's content follows
 * Global.Config.Param_PageNo through a one-way binding and a SwitchConverter built over the page
 * array, and loading the page resets both page numbers to zero.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

using Norremex.Converters;

namespace Norremex.GH57.Pages
{
    /// <summary>
    /// Interaction logic for Param_Page.xaml
    /// </summary>
    public partial class Param_Page : System.Windows.Controls.Page
    {
        private int pageCount { get { return page.Length; } }
        /// <summary>
        /// Created once with this instance and handed to the converter as a single array.
        /// </summary>
        private System.Windows.Controls.Page[] page = { 
                                                    new Param_Page0(), 
                                                    new Param_Page1(), 
                                                    new Param_Page2(),
                                                    new Param_Page3()
                                                   };
        public Param_Page()
        {
            InitializeComponent();

            // With OneWay, the frame only reads Param_PageNo, so a sub-page is chosen by changing
            // Global.Config, not the frame.
            Global.setBinding(Param_Frame, ContentControl.ContentProperty, Global.Config, "Param_PageNo", BindingMode.OneWay,
                                 new SwitchConverter(page));
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            Log.ToConsole(LogMsgType.Incoming, "Param_Page Loaded");

            // Each time this handler runs, both page numbers go back to zero, including
            // Setup_PageNo.
            Global.Config.Param_PageNo = 0f;
            Global.Config.Setup_PageNo = 0f;
        }
    }
}
