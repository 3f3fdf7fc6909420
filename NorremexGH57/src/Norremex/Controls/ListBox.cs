using System.Windows;

namespace Norremex.Controls
{
    /// <summary>
    /// A list whose SelectedValue is the Value of the selected item.
    /// </summary>
    public class ListBox : System.Windows.Controls.ListBox
    {
        public ListBox()
        {
            SelectedValuePath = "Value";
        }
    }

    public class ListBoxItem : System.Windows.Controls.ListBoxItem
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(float), typeof(ListBoxItem));

        public float Value
        {
            get { return (float)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }
    }
}
