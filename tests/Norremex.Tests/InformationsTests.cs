using System;
using Norremex.GH57.Struct;
using Xunit;

namespace Norremex.Tests
{
    public class InformationsTests
    {
        [Fact]
        public void All_values_go_out_and_back_in_as_the_backup_files_hold_them()
        {
            Informations unit = new Informations();
            unit.GetParamDataProperty(Param.Governor_Gain).Value = 73;
            unit.GetSetupDataProperty(Setup.Gear_Ratio).UIValue = 9.25f;
            byte[] paramBytes = unit.GetAllParamDataValue().FloatArrayToByteArray();
            byte[] setupBytes = unit.GetAllSetupDataValue().FloatArrayToByteArray();

            Informations restored = new Informations();
            restored.SetAllParamDataValue(paramBytes.ByteArrayToFloatArray());
            restored.SetAllSetupDataValue(setupBytes.ByteArrayToFloatArray());

            Assert.Equal(Enum.GetValues(typeof(Param)).Length * 4, paramBytes.Length);
            Assert.Equal(unit.GetAllParamDataValue(), restored.GetAllParamDataValue());
            Assert.Equal(unit.GetAllSetupDataValue(), restored.GetAllSetupDataValue());
            Assert.Equal(73, restored.GetParamDataValue(Param.Governor_Gain));
        }

        [Fact]
        public void Clearing_the_params_restores_their_defaults_and_leaves_the_setup()
        {
            Informations informations = new Informations();
            float[] defaults = informations.GetAllParamDataValue();
            foreach (Param param in Enum.GetValues(typeof(Param)))
                informations.GetParamDataProperty(param).Value += 1;
            informations.GetSetupDataProperty(Setup.Swash_Type).Value = 3;

            informations.ClearParamDatas();

            Assert.Equal(defaults, informations.GetAllParamDataValue());
            Assert.Equal(3, informations.GetSetupDataProperty(Setup.Swash_Type).Value);
        }

        [Fact]
        public void Clear_drops_what_came_from_the_unit()
        {
            Informations informations = new Informations();
            Informations fresh = new Informations();
            informations.FwVersion = new[] { 1, 0, 3 };
            informations.GetParamDataProperty(Param.F3C_Flag).Value = 1;
            informations.GetSetupDataProperty(Setup.Governor_Mode).Value = 1;
            informations.GetRadioProperty(Radio.Thr).Value = 1724;
            string changed = null;
            informations.PropertyChanged += (sender, e) => changed = e.PropertyName;

            informations.Clear();

            Assert.Null(informations.FwVersion);
            Assert.Equal("FwVersion", changed);
            Assert.Equal(fresh.GetAllParamDataValue(), informations.GetAllParamDataValue());
            Assert.Equal(fresh.GetAllSetupDataValue(), informations.GetAllSetupDataValue());
            Assert.Equal(0, informations.GetRadioProperty(Radio.Thr).UIValue);
        }

        [Fact]
        public void A_radio_value_equals_a_property_holding_the_same_number()
        {
            Informations informations = new Informations();
            RadioProperty thr = informations.GetRadioProperty(Radio.Thr);
            Property gain = informations.GetParamDataProperty(Param.Governor_Gain);
            thr.Value = 73;
            gain.Value = 73;

            Assert.True(thr.Equals(gain));
            gain.Value = 74;
            Assert.False(thr.Equals(gain));
        }

        [Fact]
        public void A_file_of_another_device_or_data_type_shows_as_a_wrong_format()
        {
            Assert.NotEqual(0, (int)(FileRecoveryState.UnSupportedDevice & FileRecoveryState.FileFormatFailed));
            Assert.NotEqual(0, (int)(FileRecoveryState.DataTypeFailed & FileRecoveryState.FileFormatFailed));
            Assert.Equal(0, (int)(FileRecoveryState.UnSupportedVersion & FileRecoveryState.FileFormatFailed));
        }
    }
}
