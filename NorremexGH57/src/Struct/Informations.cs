using System;
using System.ComponentModel;
using System.Reflection;

namespace Norremex.GH57.Struct
{
    /// <summary>
    /// Every value of the unit: parameters, setup items and live radio channels, with the
    /// versions of this program and of the unit's firmware. The two matrix bytes of an item are
    /// the code of the page that shows it and its index there (Global.Page holds the codes).
    /// </summary>
    public class Informations : INotifyPropertyChanged
    {
        /// <summary>
        /// Written into and checked against every backup file.
        /// </summary>
        public const byte DeviceID = 57;


        /// <summary>
        /// Codes of the two pages that no other page code names (Global.Page).
        /// </summary>
        public const byte ParamPage3 = 10;
        public const byte SetupPage8 = 13;

        private readonly Property[] paramDatas = new Property[Enum.GetValues(typeof(Param)).Length];
        private readonly Property[] setupDatas = new Property[Enum.GetValues(typeof(Setup)).Length];
        private readonly RadioProperty[] radios = new RadioProperty[Enum.GetValues(typeof(Radio)).Length];

        private int[] fwVersion;

        public event PropertyChangedEventHandler PropertyChanged;

        public Informations()
        {
            Version version = Assembly.GetExecutingAssembly().GetName().Version;
            SwVersion = new int[] { version.Major, version.Minor, version.Build };

            paramDatas[(int)Param.Swash_Agility] = new Property(0, 0, 0, 100, 50, 1, 0);
            paramDatas[(int)Param.Swash_Style] = new Property(0, 1, 0, 100, 50, 1, 0);
            paramDatas[(int)Param.Swash_Gain] = new Property(0, 2, 0, 100, 50, 1, 0);
            paramDatas[(int)Param.F3C_Flag] = new Property(0, 3, 0, 1, 0, 1, 0);
            paramDatas[(int)Param.F3C_Gain] = new Property(0, 4, 0, 100, 50, 1, 0);
            paramDatas[(int)Param.Ele_Pre_Comp] = new Property(0, 5, 0, 100, 30, 1, 0);
            paramDatas[(int)Param.Swash_Expo] = new Property(0, 6, 0, 100, 0, 1, 0);
            paramDatas[(int)Param.Swash_DeadBand] = new Property(0, 7, 0, 20, 2, 1, 0);
            paramDatas[(int)Param.Runup_Speed_Enabled] = new Property(0, 8, 0, 1, 0, 1, 0);
            paramDatas[(int)Param.Runup_Speed_Limit] = new Property(0, 9, 1, 20, 10, 1, 0);
            paramDatas[(int)Param.Rud_Expo] = new Property(0, 10, 0, 100, 0, 1, 0);
            paramDatas[(int)Param.Rud_Deadband] = new Property(0, 11, 0, 20, 2, 1, 0);
            paramDatas[(int)Param.Yaw_Rate] = new Property(0, 12, 0, 100, 50, 1, 0);
            paramDatas[(int)Param.Rud_Gain] = new Property(0, 13, 0, 100, 50, 1, 0);
            paramDatas[(int)Param.Rud_Stop_Gain_A] = new Property(0, 14, 0, 100, 50, 1, 0);
            paramDatas[(int)Param.Rud_Stop_Gain_B] = new Property(0, 15, 0, 100, 50, 1, 0);
            paramDatas[(int)Param.Tail_Pit_Compensation] = new Property(0, 16, 0, 100, 0, 1, 0);
            paramDatas[(int)Param.Tail_Cyclic_Compensation] = new Property(0, 17, 0, 100, 0, 1, 0);
            paramDatas[(int)Param.Heli_Size] = new Property(0, 18, 0, 1, 0, 1, 0);
            paramDatas[(int)Param.Governor_Gain] = new Property(ParamPage3, 0, 0, 100, 50, 1, 0);

            setupDatas[(int)Setup.Receiver_Type] = new Property(2, 0, 0, 4, 0, 1, 0);
            setupDatas[(int)Setup.ReceiverType2] = new Property(2, 1, 0, 2, 0, 1, 0);
            setupDatas[(int)Setup.Fail_Safe_Mode] = new Property(2, 2, 0, 2, 0, 1, 0);
            setupDatas[(int)Setup.Swash_Type] = new Property(8, 0, 0, 4, 0, 1, 0);
            setupDatas[(int)Setup.Pit_Dir] = new Property(8, 1, 0, 1, 0, 1, 0);
            setupDatas[(int)Setup.Servo_Rev_Ale] = new Property(8, 2, 0, 1, 0, 1, 0);
            setupDatas[(int)Setup.Servo_Rev_Ele] = new Property(8, 3, 0, 1, 0, 1, 0);
            setupDatas[(int)Setup.Servo_Rev_Pit] = new Property(8, 4, 0, 1, 0, 1, 0);
            setupDatas[(int)Setup.Subtrim_Ale] = new Property(9, 0, -100, 100, 0, 1, 0);
            setupDatas[(int)Setup.Subtrim_Ele] = new Property(9, 1, -100, 100, 0, 1, 0);
            setupDatas[(int)Setup.Subtrim_Pit] = new Property(9, 2, -100, 100, 0, 1, 0);
            setupDatas[(int)Setup.Swash_Trim_Pit] = new Property(9, 3, -100, 100, 0, 1, 0);
            setupDatas[(int)Setup.Swash_Trim_Ale] = new Property(9, 4, -100, 100, 0, 1, 0);
            setupDatas[(int)Setup.Swash_Trim_Ele] = new Property(9, 5, -100, 100, 0, 1, 0);
            // Index 1 of page 11 is the measure / neutral switch that Setup_Page5 sends raw.
            setupDatas[(int)Setup.Collect_High_Scale] = new Property(11, 2, 0, 100, 50, 1, 0);
            setupDatas[(int)Setup.Ale_High_Trim] = new Property(11, 3, -50, 50, 0, 1, 0);
            setupDatas[(int)Setup.Ele_High_Trim] = new Property(11, 4, -50, 50, 0, 1, 0);
            setupDatas[(int)Setup.Collect_Low_Scale] = new Property(11, 5, 0, 100, 50, 1, 0);
            setupDatas[(int)Setup.Ale_Low_Trim] = new Property(11, 6, -50, 50, 0, 1, 0);
            setupDatas[(int)Setup.Ele_Low_Trim] = new Property(11, 7, -50, 50, 0, 1, 0);
            setupDatas[(int)Setup.Cyclic_Scale] = new Property(11, 8, 50, 150, 100, 1, 0);
            setupDatas[(int)Setup.Half_Pwm_Serov] = new Property(12, 0, 0, 1, 0, 1, 0);
            setupDatas[(int)Setup.Servo_Rev_Rud] = new Property(12, 1, 0, 1, 0, 1, 0);
            setupDatas[(int)Setup.Rud_Llimit] = new Property(12, 2, 0, 100, 100, 1, 0);
            setupDatas[(int)Setup.Rud_Zero_Col] = new Property(12, 3, -50, 50, 0, 1, 0);
            setupDatas[(int)Setup.Rud_Rlimit] = new Property(12, 4, 0, 100, 100, 1, 0);
            setupDatas[(int)Setup.Blade_Dir] = new Property(4, 0, 0, 1, 0, 1, 0);
            setupDatas[(int)Setup.Mount_Type] = new Property(4, 1, 0, 1, 0, 1, 0);
            setupDatas[(int)Setup.Governor_Mode] = new Property(SetupPage8, 0, 0, 1, 0, 1, 0);
            setupDatas[(int)Setup.Gear_Ratio] = new Property(SetupPage8, 1, 1, 30, 8.5f, 1, 0);
            setupDatas[(int)Setup.Min_Thr] = new Property(SetupPage8, 2, -100, 100, -100, 1, 0);
            setupDatas[(int)Setup.Max_Thr] = new Property(SetupPage8, 3, -100, 100, 100, 1, 0);

            // Sticks and switches are 11-bit values around 1024; 7 steps make one percent.
            foreach (Radio radio in Enum.GetValues(typeof(Radio)))
                radios[(int)radio] = new RadioProperty(324, 1724, 1024, 7, 1024);
            radios[(int)Radio.Magnet_Detect] = new RadioProperty(0, 1, 0, 1, 0);
        }

        /// <summary>
        /// The code of the page on show; the unit gets it with every radio poll.
        /// </summary>
        public float Page { get; set; }

        /// <summary>
        /// What the device search looks for in the plug-and-play id of a serial port.
        /// </summary>
        public string UsbID { get { return "VID_0483&PID_5740"; } }

        /// <summary>
        /// Tells the unit that this program is what it talks to.
        /// </summary>
        public byte UISource { get { return 1; } }

        /// <summary>
        /// Major, minor and build of this program.
        /// </summary>
        public int[] SwVersion { get; private set; }

        /// <summary>
        /// Major, minor and build of the unit's firmware; null while none is known.
        /// </summary>
        public int[] FwVersion
        {
            get { return fwVersion; }
            set
            {
                fwVersion = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("FwVersion"));
            }
        }

        public Property GetParamDataProperty(Param param) { return paramDatas[(int)param]; }
        public Property GetSetupDataProperty(Setup setup) { return setupDatas[(int)setup]; }
        public RadioProperty GetRadioProperty(Radio radio) { return radios[(int)radio]; }
        public float GetParamDataValue(Param param) { return paramDatas[(int)param].Value; }
        public ushort GetRadioValue(Radio radio) { return radios[(int)radio].Value; }

        public Property[] GetAllParamDataProperty() { return paramDatas; }
        public Property[] GetAllSetupDataProperty() { return setupDatas; }
        public float[] GetAllParamDataValue() { return GetValues(paramDatas); }
        public float[] GetAllSetupDataValue() { return GetValues(setupDatas); }
        public void SetAllParamDataValue(float[] values) { SetValues(paramDatas, values); }
        public void SetAllSetupDataValue(float[] values) { SetValues(setupDatas, values); }

        public void ClearParamDatas()
        {
            foreach (Property p in paramDatas) p.Clear();
        }

        public void ClearSetupDatas()
        {
            foreach (Property p in setupDatas) p.Clear();
        }

        /// <summary>
        /// Drops everything that came from the unit: firmware version, values and channels.
        /// </summary>
        public void Clear()
        {
            FwVersion = null;
            ClearParamDatas();
            ClearSetupDatas();
            foreach (RadioProperty r in radios) r.Clear();
        }

        private static float[] GetValues(Property[] properties)
        {
            float[] values = new float[properties.Length];
            for (int i = 0; i < properties.Length; ++i) values[i] = properties[i].Value;
            return values;
        }

        private static void SetValues(Property[] properties, float[] values)
        {
            for (int i = 0; i < properties.Length && i < values.Length; ++i) properties[i].Value = values[i];
        }
    }
}
