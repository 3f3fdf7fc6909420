using System;
using System.Globalization;
using System.Windows.Data;

namespace Norremex.Converters
{
    /// <summary>
    /// A number to trueValue when it lies within the bounds (both inclusive, a missing one open),
    /// else to falseValue. Anything that is not a number gives falseValue.
    /// </summary>
    public class ComparedConverter : IValueConverter
    {
        private readonly double lower;
        private readonly double upper;
        private readonly object trueValue;
        private readonly object falseValue;

        public ComparedConverter(double lower, object trueValue, object falseValue) : this(lower, trueValue, falseValue, double.MaxValue) { }

        public ComparedConverter(object trueValue, object falseValue, double upper) : this(double.MinValue, trueValue, falseValue, upper) { }

        public ComparedConverter(double lower, object trueValue, object falseValue, double upper)
        {
            this.lower = lower;
            this.trueValue = trueValue;
            this.falseValue = falseValue;
            this.upper = upper;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is int || value is float || value is double || value is ushort)) return falseValue;
            double number = System.Convert.ToDouble(value);
            return number >= lower && number <= upper ? trueValue : falseValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
