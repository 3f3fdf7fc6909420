using System;
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Data;

namespace Norremex.Converters
{
    /// <summary>
    /// Page number (float) to that page of the list; null where there is no such page.
    /// </summary>
    public class SwitchConverter : IValueConverter
    {
        private readonly Page[] pages;

        public SwitchConverter(Page[] pages)
        {
            this.pages = pages;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null) return null;
            int index = System.Convert.ToInt32(value);
            return index >= 0 && index < pages.Length ? pages[index] : null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
