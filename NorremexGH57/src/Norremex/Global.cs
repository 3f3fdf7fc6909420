/*
 * Connects WPF controls to the shared device data model and packs that model into backup files. A
 * backup builds a four-byte header of device id, two version bytes and data type, appends the
 * float values as bytes, and wraps the result with a length prefix and a SHA-1 check. Recovery
 * reverses those steps and checks each header byte before writing the values back. The set helpers
 * find a property in the shared Informations instance by parsing a control's name, or a flag
 * label's Source, as a Radio, Param or Setup member, then bind the control to that property's
 * UIValue and copy its range onto the control.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Data;
using System.Windows.Controls;
using System.Security.Cryptography;
using Norremex.Communication;
using Norremex.Controls;
using Norremex.Languages;
using Norremex.GH57.Struct;
using Norremex.Converters;
using Slider = Norremex.Controls.Slider;
using ComboBox = System.Windows.Controls.ComboBox;
using ListBox = System.Windows.Controls.ListBox;

namespace Norremex
{
	internal class Global
	{
		/*
		 * Const type:
		 * 4       Length
		 * X       Data
		 * 20      SHA1
		 * sum:    X + 24
		 */
		private static Byte[] Encode(Byte[] Data)
		{
			// The length is written with BitConverter, so it uses the machine's byte order, and
			// Decode reads it back the same way. Example: 10 input bytes give 4 + 10 + 20 = 34
			// output bytes.
			Byte[] LengthArray = BitConverter.GetBytes(Data.Length);

			/*
			 * Sealed Data for SHA1
			 */
			Byte[] SealedData = new Byte[Data.Length + 1];
			// The hash covers the data plus one extra fixed byte, which Decode appends in the same
			// way, so a hash over the bare data would not match.
			Array.Copy(Data, 0, SealedData, 0, Data.Length);
			SealedData[SealedData.Length - 1] = 71;     // Seal a devide id

			SHA1 SHA = new SHA1CryptoServiceProvider();
			/*
			 * Get SHA1 Code, array length of SHA1 is 20
			 */
			Byte[] SHA1CodeArray = SHA.ComputeHash(SealedData);
			SHA.Dispose();

			/*
			 * Combine
			 */
			Byte[] FileData = new Byte[LengthArray.Length + Data.Length + SHA1CodeArray.Length];
			Array.Copy(LengthArray, 0, FileData, 0, 4);
			Array.Copy(Data, 0, FileData, 4, Data.Length);
			Array.Copy(SHA1CodeArray, 0, FileData, Data.Length + 4, SHA1CodeArray.Length);

			return FileData;
		}
		/// <summary>
		/// Returns the data only when the stored length fits and the trailing bytes equal the SHA-1
		/// of the data plus the same extra byte; every other case yields null.
		/// </summary>
		private static Byte[] Decode(Byte[] FileData)
		{
			if (FileData == null || FileData.Length < 4)
				return null;

			Int32 DataLength = BitConverter.ToInt32(FileData, 0);

			// Negative lengths and lengths running past the buffer are rejected before any copy,
			// so a corrupt prefix cannot cause an out-of-range copy.
			if (DataLength < 0 || DataLength > FileData.Length - 4)
				return null;

			Byte[] Data = new Byte[DataLength];
			Array.Copy(FileData, 4, Data, 0, DataLength);

			// Everything after the data is taken as the hash, and the length check below needs
			// exactly 20 bytes, so a file with extra or missing trailing bytes fails. Example: 34
			// bytes with prefix 10 leave 20 hash bytes, while 35 bytes would leave 21 and return
			// null.
			Byte[] ReceivedSHA1Code = new Byte[FileData.Length - DataLength - 4];
			Array.Copy(FileData, Data.Length + 4, ReceivedSHA1Code, 0, ReceivedSHA1Code.Length);

			Byte[] SealedData = new Byte[Data.Length + 1];
			Array.Copy(Data, 0, SealedData, 0, Data.Length);
			SealedData[SealedData.Length - 1] = 71;     // Seal a devide id

			SHA1 SHA = new SHA1CryptoServiceProvider();
			Byte[] GeneratedSHA1Code = SHA.ComputeHash(SealedData);
			SHA.Dispose();

			if (ReceivedSHA1Code.Length != GeneratedSHA1Code.Length)
				return null;


			// Compares byte by byte; the first differing byte ends the check with null.
			for (Int32 i = 0; i < ReceivedSHA1Code.Length; ++i)
				if (ReceivedSHA1Code[i] != GeneratedSHA1Code[i])
					return null;

			return Data;
		}
		/// <summary>
		/// Reads either the param or the setup values depending on dataType, puts the four header
		/// bytes in front and wraps the block with Encode; RecoverDatas expects exactly this header
		/// order.
		/// </summary>
		public static Byte[] BackupDatas(DataType dataType)
		{
			Byte[] Datas;
			if (dataType == DataType.ParamData)
				Datas = Informations.GetAllParamDataValue().FloatArrayToByteArray();
			else
				Datas = Informations.GetAllSetupDataValue().FloatArrayToByteArray();

			Byte[] bytedatas = new Byte[Datas.Length + 4];

			bytedatas[0] = Informations.DeviceID;
			// Only the low byte of each of the first two version elements is kept, and
			// RecoverDatas compares the same casts.
			bytedatas[1] = (Byte)Informations.SwVersion[0];
			bytedatas[2] = (Byte)Informations.SwVersion[1];
			bytedatas[3] = (Byte)dataType;

			Array.Copy(Datas, 0, bytedatas, 4, Datas.Length);

			return Encode(bytedatas);
		}

		/// <summary>
		/// Checks run in a fixed order and the first failure is returned: format, then device, then
		/// version, then data type. Values are written into Informations only after all of them
		/// pass.
		/// </summary>
		public static FileRecoveryState RecoverDatas(DataType dataType, Byte[] FileData)
		{
			Byte[] Datas = Decode(FileData);
			// A valid wrapper holding fewer than four bytes has no full header and is reported as
			// a format failure.
			if (Datas == null || Datas.Length < 4) return FileRecoveryState.FileFormatFailed;

			if (Datas[0] != Informations.DeviceID)
				return FileRecoveryState.UnSupportedDevice;
			if (Datas[1] != (Byte)Informations.SwVersion[0] || Datas[2] != (Byte)Informations.SwVersion[1])
				return FileRecoveryState.UnSupportedVersion;
			if (Datas[3] != (Byte)dataType)
				return FileRecoveryState.DataTypeFailed;

			// Strips the header; the remaining bytes are turned back into floats and handed to the
			// setter that matches dataType.
			Byte[] newArray = new Byte[Datas.Length - 4];
			Array.Copy(Datas, 4, newArray, 0, Datas.Length - 4);

			if (dataType == DataType.ParamData)
				Informations.SetAllParamDataValue(newArray.ByteArrayToFloatArray());
			else
				Informations.SetAllSetupDataValue(newArray.ByteArrayToFloatArray());

			return FileRecoveryState.RecoverySuccess;
		}

		/// <summary>
		/// Codes of the pages whose items carry them as their first matrix byte (Informations).
		/// </summary>
		public static class Page
		{
			public const byte Param_Page3 = Informations.ParamPage3;
			public const byte Setup_Page8 = Informations.SetupPage8;
		}

		/// <summary>
		/// These start as null, and nothing in this class assigns them.
		/// </summary>
		public static CulturesHelper CulturesHelper = null;

		public static XmlDataProvider xmlDocument = null;
		public static CommunicationProcess commProcess = null;

		/// <summary>
		/// Single shared data model; every lookup, backup and recovery in this class goes through
		/// it.
		/// </summary>
		public static readonly Informations Informations = new Informations();
		public static readonly Configuration Config = new Configuration();

		/// <summary>
		/// The shorter overloads forward with BindingMode.Default and no converter wherever those
		/// are not given.
		/// </summary>
		public static void setBinding(FrameworkElement element, DependencyProperty dp, Object source, String path)
		{
			setBinding(element, dp, source, path, BindingMode.Default, null);
		}
		public static void setBinding(FrameworkElement element, DependencyProperty dp, Object source, String path, IValueConverter converter)
		{
			setBinding(element, dp, source, path, BindingMode.Default, converter);
		}
		public static void setBinding(FrameworkElement element, DependencyProperty dp, Object source, String path, BindingMode mode)
		{
			setBinding(element, dp, source, path, mode, null);
		}
		/// <summary>
		/// The binding gets an explicit Source, so the element's DataContext plays no part in
		/// resolving path.
		/// </summary>
		public static void setBinding(FrameworkElement element, DependencyProperty dp, Object source, String path, BindingMode mode, IValueConverter converter)
		{
			Binding binding = new Binding(path)
			{
				Source = source,
				Mode = mode,
				Converter = converter
			};

			element.SetBinding(dp, binding);
		}

		/// <summary>
		/// Bindings are added in array order, which is the order in which the converter receives
		/// their values.
		/// </summary>
		public static void setMultiBinding(FrameworkElement element, DependencyProperty dp, Binding[] binding, BindingMode mode, IMultiValueConverter converter)
		{
			MultiBinding multiBinding = new MultiBinding();
			multiBinding.Mode = mode;
			multiBinding.Converter = converter;
			for (int i = 0; i < binding.Length; ++i)
			{
				multiBinding.Bindings.Add(binding[i]);
			}
			element.SetBinding(dp, multiBinding);
		}

		/// <summary>
		/// Binds both Value and UIValue one way from the radio's UIValue and leaves range and end
		/// labels unchanged. Enum.Parse needs slider.Name to match a Radio member exactly and
		/// throws otherwise.
		/// </summary>
		public static void setNCRadioSlider(Slider slider)
		{
			RadioProperty RadioProperty = Informations.GetRadioProperty((Radio)Enum.Parse(typeof(Radio), slider.Name));

			Global.setBinding(slider, Slider.ValueProperty, RadioProperty, "UIValue", BindingMode.OneWay);
			Global.setBinding(slider, Slider.UIValueProperty, RadioProperty, "UIValue", BindingMode.OneWay);
		}

		/// <summary>
		/// Works like setNCRadioSlider, but also copies the radio's range onto the slider and
		/// writes the end labels.
		/// </summary>
		public static void setRadioSlider(Slider slider)
		{
			RadioProperty RadioProperty = Informations.GetRadioProperty((Radio)Enum.Parse(typeof(Radio), slider.Name));

			Global.setBinding(slider, Slider.ValueProperty, RadioProperty, "UIValue", BindingMode.OneWay);
			Global.setBinding(slider, Slider.UIValueProperty, RadioProperty, "UIValue", BindingMode.OneWay);

			slider.Minimum = RadioProperty.UIMinValue;
			slider.Maximum = RadioProperty.UIMaxValue;

			// A vertical slider shows its maximum at the top left and a horizontal one at the
			// bottom right; both show the minimum at the bottom left. Example: range 0 to 100 with
			// BehindUIValueText "%" gives "0%" and "100%".
			if (slider is VerticalSlider)
			{
				slider.BottomLeftText = RadioProperty.UIMinValue + slider.BehindUIValueText;
				slider.TopLeftText = RadioProperty.UIMaxValue + slider.BehindUIValueText;
			}
			else
			{
				slider.BottomLeftText = RadioProperty.UIMinValue + slider.BehindUIValueText;
				slider.BottomRightText = RadioProperty.UIMaxValue + slider.BehindUIValueText;
			}
		}

		public static void setRadioFlagLabel(FlagLabel flagLabel)
		{
			// The lookup uses the label's Source, not its Name, and binds with the default mode.
			RadioProperty RadioProperty = Informations.GetRadioProperty((Radio)Enum.Parse(typeof(Radio), flagLabel.Source));

			Global.setBinding(flagLabel, FlagLabel.ValueProperty, RadioProperty, "UIValue");
		}

		/// <summary>
		/// The label is visible while the parameter's UIValue equals value and collapsed otherwise;
		/// a UIValue that is not a byte, float or bool makes the converter log a warning and
		/// collapse the label.
		/// </summary>
		public static void setRadioFlagLabelVisibility(FlagLabel flagLabel, Param param, float value)
		{
			Property paramProperty = Informations.GetParamDataProperty(param);

			setBinding(flagLabel, UIElement.VisibilityProperty, paramProperty, "UIValue", BindingMode.OneWay, new VisibilityConverter(value, Visibility.Visible, Visibility.Collapsed));
		}

		/// <summary>
		/// Value binds two way, so dragging writes back to the parameter, while UIValue only
		/// follows it; each binding gets its own converter built from the slider's DecimalPlaces.
		/// </summary>
		public static void setParamSlider(Slider slider)
		{
			Property paramProperty = Informations.GetParamDataProperty((Param)Enum.Parse(typeof(Param), slider.Name));

			Global.setBinding(slider, Slider.ValueProperty, paramProperty, "UIValue", BindingMode.TwoWay, new FloatToDoubleConverter(slider.DecimalPlaces));
			Global.setBinding(slider, Slider.UIValueProperty, paramProperty, "UIValue", BindingMode.OneWay, new FloatToDoubleConverter(slider.DecimalPlaces));

			// The range is copied once here, not bound, so later changes to UIMinValue or
			// UIMaxValue do not reach the slider through this call.
			slider.Minimum = paramProperty.UIMinValue;
			slider.Maximum = paramProperty.UIMaxValue;

			if (slider is VerticalSlider)
			{
				slider.BottomLeftText = paramProperty.UIMinValue + slider.BehindUIValueText;
				slider.TopLeftText = paramProperty.UIMaxValue + slider.BehindUIValueText;
			}
			else
			{
				slider.BottomLeftText = paramProperty.UIMinValue + slider.BehindUIValueText;
				slider.BottomRightText = paramProperty.UIMaxValue + slider.BehindUIValueText;
			}

		}

		/// <summary>
		/// The default mode of SelectedValue is two way in WPF, so selecting an item writes back to
		/// the parameter.
		/// </summary>
		public static void setParamListBox(ListBox listBox)
		{
			Property paramProperty = Informations.GetParamDataProperty((Param)Enum.Parse(typeof(Param), listBox.Name));

			Global.setBinding(listBox, ListBox.SelectedValueProperty, paramProperty, "UIValue");
		}

		/// <summary>
		/// Same as setParamListBox, for a combo box.
		/// </summary>
		public static void setParamComboBox(ComboBox comboBox)
		{
			Property paramProperty = Informations.GetParamDataProperty((Param)Enum.Parse(typeof(Param), comboBox.Name));

			Global.setBinding(comboBox, ComboBox.SelectedValueProperty, paramProperty, "UIValue");
		}

		/// <summary>
		/// Text binds in its default two-way mode; the range is cast to decimal to set the box's
		/// limits.
		/// </summary>
		public static void setParamNumericBox(NumericBox numericBox)
		{
			Property paramProperty = Informations.GetParamDataProperty((Param)Enum.Parse(typeof(Param), numericBox.Name));

			Global.setBinding(numericBox, TextBox.TextProperty, paramProperty, "UIValue");
			numericBox.Minimum = (decimal)paramProperty.UIMinValue;
			numericBox.Maximum = (decimal)paramProperty.UIMaxValue;
		}

		/// <summary>
		/// Same as setParamSlider, but the name is looked up among Setup members and bound to the
		/// setup property.
		/// </summary>
		public static void setSetupSlider(Slider slider)
		{
			Property setupProperty = Informations.GetSetupDataProperty((Setup)Enum.Parse(typeof(Setup), slider.Name));

			Global.setBinding(slider, Slider.ValueProperty, setupProperty, "UIValue", BindingMode.TwoWay, new FloatToDoubleConverter(slider.DecimalPlaces));
			Global.setBinding(slider, Slider.UIValueProperty, setupProperty, "UIValue", BindingMode.OneWay, new FloatToDoubleConverter(slider.DecimalPlaces));

			slider.Minimum = setupProperty.UIMinValue;
			slider.Maximum = setupProperty.UIMaxValue;

			if (slider is VerticalSlider)
			{
				slider.BottomLeftText = setupProperty.UIMinValue + slider.BehindUIValueText;
				slider.TopLeftText = setupProperty.UIMaxValue + slider.BehindUIValueText;
			}
			else
			{
				slider.BottomLeftText = setupProperty.UIMinValue + slider.BehindUIValueText;
				slider.BottomRightText = setupProperty.UIMaxValue + slider.BehindUIValueText;
			}

		}

		/// <summary>
		/// ComboBox.SelectedValueProperty here is the field inherited from Selector, the same one
		/// ListBox exposes, so the list box binds just as in setParamListBox.
		/// </summary>
		public static void setSetupListBox(ListBox listBox)
		{
			Property paramProperty = Informations.GetSetupDataProperty((Setup)Enum.Parse(typeof(Setup), listBox.Name));

			Global.setBinding(listBox, ComboBox.SelectedValueProperty, paramProperty, "UIValue");
		}
	}
}
