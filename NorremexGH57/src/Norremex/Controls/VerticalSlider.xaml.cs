/*
 * Code-behind for the vertical slider control; its constructor only loads the markup-defined
 * content through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace Norremex.Controls
{
    /// <summary>
    /// VerticalSlider.xaml 的交互逻辑
    /// </summary>
    public partial class VerticalSlider
    {
        #region Constructor

        public VerticalSlider()
        {
            InitializeComponent();
        }

        #endregion//构造
    }
}
