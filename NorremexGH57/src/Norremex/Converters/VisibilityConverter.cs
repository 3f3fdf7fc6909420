/*
 * Maps a bound byte, float or bool to one of two Visibility values by comparing it with a single
 * stored match value for that type; Global uses it to show a flag label only while a parameter
 * equals a given value.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows;


namespace Norremex.Converters
{
	public class VisibilityConverter :  System.Windows.Data.IValueConverter
	{

		/// <summary>
		/// Left at the enum default, Visible, by the single-argument constructors, so those map a
		/// match to Visible and a mismatch to Collapsed.
		/// </summary>
		private Visibility TrueFor;
		private float VisibleByteValue = 1;
		private float VisiblefloatValue = 1;
		private bool VisibleBoolValue = true;
		private Visibility FalseFor = Visibility.Collapsed;

		/// <summary>
		/// Each constructor sets only its own match field and the others keep their defaults, so a
		/// converter built with 2f still treats byte 1 and bool true as matches.
		/// </summary>
		public VisibilityConverter(byte VisibleByteValue)
		{
			this.VisibleByteValue = VisibleByteValue;
		}
		public VisibilityConverter(float VisibleValue)
		{
			this.VisiblefloatValue = VisibleValue;
		}
		public VisibilityConverter(bool VisibleBoolValue)
		{
			this.VisibleBoolValue = VisibleBoolValue;
		}
		public VisibilityConverter(float VisibleValue, Visibility TrueFor, Visibility FalseFor)
		{
			this.VisiblefloatValue = VisibleValue;
			this.TrueFor = TrueFor;
			this.FalseFor = FalseFor;
		}
		public VisibilityConverter(bool VisibleBoolValue, Visibility TrueFor, Visibility FalseFor)
		{
			this.VisibleBoolValue = VisibleBoolValue;
			this.TrueFor = TrueFor;
			this.FalseFor = FalseFor;
		}


		#region IValueConverter 成员

		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			if (value is Byte)
			{
				if ((Byte)value == this.VisibleByteValue)
					return TrueFor;
				else
					return FalseFor;
			}
			else if (value is float)
			{
				if ((float)value == this.VisiblefloatValue)
					return TrueFor;
				else
					return FalseFor;
			}
			else if (value is bool)
			{
				if ((bool)value == this.VisibleBoolValue)
					return TrueFor;
				else
					return FalseFor;
			}
			else
			{
				// Any other input type ignores FalseFor and always yields Collapsed after logging
				// the warning.
				Log.ToConsole(LogMsgType.Warning, "Norremex.Converters.VisibilityConverter.Convert: Error values type");
				return Visibility.Collapsed;
			}
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			return null;
		}

		#endregion
	}

}
