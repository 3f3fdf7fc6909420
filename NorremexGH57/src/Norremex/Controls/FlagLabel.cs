using System.Windows;
using System.Windows.Controls;

namespace Norremex.Controls
{
    /// <summary>
    /// A label that looks set or unset (OnSetted). Source names the Radio channel whose value it
    /// carries in Value.
    /// </summary>
    public class FlagLabel : ContentControl
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(int), typeof(FlagLabel));
        public static readonly DependencyProperty OnSettedProperty = DependencyProperty.Register("OnSetted", typeof(bool), typeof(FlagLabel));

        public string Source { get; set; }

        public int Value
        {
            get { return (int)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public bool OnSetted
        {
            get { return (bool)GetValue(OnSettedProperty); }
            set { SetValue(OnSettedProperty, value); }
        }
    }
}
