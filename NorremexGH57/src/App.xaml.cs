/*
 * Holds an application-wide text brush, which starts as opaque grey, and raises PropertyChanged
 * with the name "TextBrush" on every set so that bindings to it refresh.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;

namespace Norremex.GH57
{
    /// <summary>
    /// App.xaml 的交互逻辑
    /// </summary>
    public partial class App : Application, INotifyPropertyChanged
    {
        private Brush textBrush = new SolidColorBrush(Color.FromArgb(0xFF, 0xAA, 0xAA, 0xAA));
        /// <summary>
        /// The empty delegate means the Invoke in the setter never runs on a null event.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };
        public Brush TextBrush
        {
            get { return textBrush; }
            set { textBrush = value; PropertyChanged.Invoke(this, new PropertyChangedEventArgs("TextBrush")); }
        }
    }
}
