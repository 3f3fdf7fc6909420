/*
 * Converts a bound float source to a double target and back for WPF bindings. Both directions pass
 * through decimal, and rounding happens only on the way to the target.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Norremex.Converters
{
    public class FloatToDoubleConverter : IValueConverter
    {
        /// <summary>
        /// Digits kept by Math.Round in Convert. The parameterless constructor sets this to 0,
        /// which rounds to whole numbers.
        /// </summary>
        private int DecimalPlaces;

        public FloatToDoubleConverter() : this(0) { }

        public FloatToDoubleConverter(int DecimalPlaces)
        {
            this.DecimalPlaces = DecimalPlaces;
        }

        public Object Convert(Object value,
                              Type targetType,
                              Object parameter,
                              System.Globalization.CultureInfo culture)
        {
            float floatValue = (float)value;

            // new decimal(float) keeps at most seven significant digits, so 0.1f yields 0.1 rather
            // than 0.100000001490116. Math.Round rounds half to even, so 2.5 becomes 2 with zero
            // places.
            return Math.Round(decimal.ToDouble(new decimal(floatValue)), DecimalPlaces);
        }

        public Object ConvertBack(Object value,
                               Type targetType,
                               Object parameter,
                               System.Globalization.CultureInfo culture)
        {
            double doubleValue = (double)value;

            // No rounding on the way back.
            return decimal.ToSingle(new decimal(doubleValue));
        }
    }
}
