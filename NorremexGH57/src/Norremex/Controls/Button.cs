using System.Windows;

namespace Norremex.Controls
{
    /// <summary>
    /// A button that shows whether the channel it stands for is in use on the page.
    /// </summary>
    public class Button : System.Windows.Controls.Button
    {
        public static readonly DependencyProperty IsInUseProperty = DependencyProperty.Register("IsInUse", typeof(bool), typeof(Button));

        public bool IsInUse
        {
            get { return (bool)GetValue(IsInUseProperty); }
            set { SetValue(IsInUseProperty, value); }
        }
    }

    public class ToggleButton : System.Windows.Controls.Primitives.ToggleButton
    {
    }
}
