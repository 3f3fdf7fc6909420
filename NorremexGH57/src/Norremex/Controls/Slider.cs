using System.Windows;
using System.Windows.Controls.Primitives;

namespace Norremex.Controls
{
    /// <summary>
    /// A slider that shows its value (UIValue, with BehindUIValueText after it) and the texts at
    /// its ends, and raises UserValueChanged when the user moves it, never when a binding does.
    /// </summary>
    public class Slider : System.Windows.Controls.Slider
    {
        public static readonly DependencyProperty UIValueProperty = DependencyProperty.Register("UIValue", typeof(double), typeof(Slider));
        public static readonly DependencyProperty BehindUIValueTextProperty = DependencyProperty.Register("BehindUIValueText", typeof(string), typeof(Slider), new PropertyMetadata(""));
        public static readonly DependencyProperty TopLeftTextProperty = DependencyProperty.Register("TopLeftText", typeof(string), typeof(Slider));
        public static readonly DependencyProperty BottomLeftTextProperty = DependencyProperty.Register("BottomLeftText", typeof(string), typeof(Slider));
        public static readonly DependencyProperty BottomRightTextProperty = DependencyProperty.Register("BottomRightText", typeof(string), typeof(Slider));
        public static readonly RoutedEvent UserValueChangedEvent = EventManager.RegisterRoutedEvent("UserValueChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(Slider));

        /// <summary>
        /// Places the shown value is rounded to; read when the slider is bound.
        /// </summary>
        public int DecimalPlaces { get; set; }

        public double UIValue
        {
            get { return (double)GetValue(UIValueProperty); }
            set { SetValue(UIValueProperty, value); }
        }

        public string BehindUIValueText
        {
            get { return (string)GetValue(BehindUIValueTextProperty); }
            set { SetValue(BehindUIValueTextProperty, value); }
        }

        public string TopLeftText
        {
            get { return (string)GetValue(TopLeftTextProperty); }
            set { SetValue(TopLeftTextProperty, value); }
        }

        public string BottomLeftText
        {
            get { return (string)GetValue(BottomLeftTextProperty); }
            set { SetValue(BottomLeftTextProperty, value); }
        }

        public string BottomRightText
        {
            get { return (string)GetValue(BottomRightTextProperty); }
            set { SetValue(BottomRightTextProperty, value); }
        }

        public event RoutedEventHandler UserValueChanged
        {
            add { AddHandler(UserValueChangedEvent, value); }
            remove { RemoveHandler(UserValueChangedEvent, value); }
        }

        // The thumb, the track and the keys are the user's ways to move the slider.
        protected override void OnThumbDragCompleted(DragCompletedEventArgs e)
        {
            base.OnThumbDragCompleted(e);
            RaiseEvent(new RoutedEventArgs(UserValueChangedEvent));
        }

        protected override void OnIncreaseLarge()
        {
            base.OnIncreaseLarge();
            RaiseEvent(new RoutedEventArgs(UserValueChangedEvent));
        }

        protected override void OnDecreaseLarge()
        {
            base.OnDecreaseLarge();
            RaiseEvent(new RoutedEventArgs(UserValueChangedEvent));
        }

        protected override void OnIncreaseSmall()
        {
            base.OnIncreaseSmall();
            RaiseEvent(new RoutedEventArgs(UserValueChangedEvent));
        }

        protected override void OnDecreaseSmall()
        {
            base.OnDecreaseSmall();
            RaiseEvent(new RoutedEventArgs(UserValueChangedEvent));
        }

        protected override void OnMinimizeValue()
        {
            base.OnMinimizeValue();
            RaiseEvent(new RoutedEventArgs(UserValueChangedEvent));
        }

        protected override void OnMaximizeValue()
        {
            base.OnMaximizeValue();
            RaiseEvent(new RoutedEventArgs(UserValueChangedEvent));
        }
    }

    public class HorizontalSlider : Slider
    {
    }
}
