using System;
using System.Collections;
using System.Globalization;
using System.Windows.Data;

namespace Norremex.Converters
{
    /// <summary>
    /// Version numbers to text: the prefix and the first parts joined by dots, e.g. "V1.2".
    /// Empty while there is no version.
    /// </summary>
    public class ToVersionConverter : IValueConverter
    {
        private readonly string prefix;
        private readonly int parts;

        public ToVersionConverter(string prefix) : this(prefix, 2) { }

        public ToVersionConverter(string prefix, int parts)
        {
            this.prefix = prefix;
            this.parts = parts;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            IList version = value as IList;
            if (version == null || version.Count == 0) return "";
            string text = prefix + version[0];
            for (int i = 1; i < parts && i < version.Count; ++i) text += "." + version[i];
            return text;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
