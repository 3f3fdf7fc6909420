using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Norremex.Controls
{
    /// <summary>
    /// A text box for a number. Value follows the text; a typed number is committed with Enter or
    /// when the box loses focus, kept within Minimum and Maximum, and raises ValueChanged.
    /// </summary>
    public class NumericBox : TextBox
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(decimal), typeof(NumericBox),
            new PropertyMetadata(0m, OnValueChanged));
        public static readonly RoutedEvent ValueChangedEvent = EventManager.RegisterRoutedEvent("ValueChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(NumericBox));

        public decimal Minimum { get; set; }
        public decimal Maximum { get; set; } = decimal.MaxValue;

        public decimal Value
        {
            get { return (decimal)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public event RoutedEventHandler ValueChanged
        {
            add { AddHandler(ValueChangedEvent, value); }
            remove { RemoveHandler(ValueChangedEvent, value); }
        }

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            NumericBox box = (NumericBox)d;
            decimal shown;
            if (!decimal.TryParse(box.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out shown) || shown != (decimal)e.NewValue)
                box.Text = ((decimal)e.NewValue).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Text set from outside (a binding) moves Value; what the user types waits for Commit.
        /// </summary>
        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            decimal value;
            if (!IsKeyboardFocusWithin && decimal.TryParse(Text, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                SetCurrentValue(ValueProperty, value);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Key == Key.Enter) Commit();
        }

        protected override void OnLostKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            Commit();
            base.OnLostKeyboardFocus(e);
        }

        private void Commit()
        {
            decimal value;
            if (!decimal.TryParse(Text, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                value = Value;
            value = value < Minimum ? Minimum : value > Maximum ? Maximum : value;
            decimal old = Value;
            SetCurrentValue(ValueProperty, value);
            Text = value.ToString(CultureInfo.InvariantCulture);
            if (value == old) return;
            RaiseEvent(new RoutedEventArgs(ValueChangedEvent));
        }
    }
}
