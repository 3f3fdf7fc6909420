using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

using Norremex.Converters;

namespace Norremex.GH57.Pages
{
    /// <summary>
    /// Interaction logic for Setup_Page.xaml: shows the setup page that Setup_PageNo names.
    /// </summary>
    public partial class Setup_Page : System.Windows.Controls.Page
    {
        private System.Windows.Controls.Page[] page = {
                                                    new Setup_Page0(),
                                                    new Setup_Page1(),
                                                    new Setup_Page2(),
                                                    new Setup_Page3(),
                                                    new Setup_Page4(),
                                                    new Setup_Page5(),
                                                    new Setup_Page6(),
                                                    new Setup_Page7(),
                                                    new Setup_Page8(),
                                                    new Setup_Page9()
                                                   };
        public Setup_Page()
        {
            InitializeComponent();

            Global.setBinding(Setup_Frame, ContentControl.ContentProperty, Global.Config, "Setup_PageNo", BindingMode.OneWay,
                                 new SwitchConverter(page));
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            Log.ToConsole(LogMsgType.Incoming, "Setup_Page Loaded");

            // Like Param_Page, coming here always starts at the first sub-page.
            Global.Config.Param_PageNo = 0f;
            Global.Config.Setup_PageNo = 0f;
        }
    }
}
