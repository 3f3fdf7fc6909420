using System;
using Norremex.GH57.Struct;

namespace Norremex.Communication
{
    /// <summary>
    /// What the program asks of the unit, one request frame a call, with the answers stored in
    /// Global.Informations. bool? results: null when the unit does not answer, false when it
    /// refuses.
    /// </summary>
    public class CommunicationProcess
    {
        private readonly Communicator comm;

        public CommunicationProcess(Communicator comm)
        {
            this.comm = comm;
        }

        public BootState AskBootState()
        {
            Reply reply = comm.Request(Command.AskBootState);
            if (reply == null || !reply.Accepted || reply.Data.Length < 1) return BootState.NoAnswer;
            return (BootState)reply.Data[0];
        }

        public bool? SendReset(BootState bootState)
        {
            return Update(Command.Reset, (byte)bootState);
        }

        public bool? SendUISource(byte source)
        {
            return Update(Command.UISource, source);
        }

        /// <summary>
        /// Stores the unit's major, minor and build numbers in FwVersion.
        /// </summary>
        public bool AskVersion()
        {
            Reply reply = comm.Request(Command.AskVersion);
            if (reply == null || !reply.Accepted || reply.Data.Length < 3) return false;
            Global.Informations.FwVersion = new int[] { reply.Data[0], reply.Data[1], reply.Data[2] };
            return true;
        }

        public bool AskAllParamData()
        {
            Global.Config.btnParameterIsEnabled = false;
            bool result = AskAll(Command.AskParamData, Global.Informations.GetAllParamDataProperty());
            Global.Config.btnParameterIsEnabled = true;
            return result;
        }

        public bool AskAllSetupData()
        {
            Global.Config.btnSettingIsEnabled = false;
            bool result = AskAll(Command.AskSetupData, Global.Informations.GetAllSetupDataProperty());
            Global.Config.btnSettingIsEnabled = true;
            return result;
        }

        public bool UpdateParamData(Param param)
        {
            return Update(Command.UpdateParamData, Records(Global.Informations.GetParamDataProperty(param))) == true;
        }

        public bool UpdateSetupData(Setup setup)
        {
            return Update(Command.UpdateSetupData, Records(Global.Informations.GetSetupDataProperty(setup))) == true;
        }

        public bool? UpdateAllParamData()
        {
            return Update(Command.UpdateParamData, Records(Global.Informations.GetAllParamDataProperty()));
        }

        public bool? UpdateAllSetupData()
        {
            return Update(Command.UpdateSetupData, Records(Global.Informations.GetAllSetupDataProperty()));
        }

        public bool? Update(Command command, params byte[] data)
        {
            Reply reply = comm.Request(command, data);
            if (reply == null) return null;
            return reply.Accepted;
        }

        /// <summary>
        /// Tells the unit the page on show and stores the raw value of every channel it reports.
        /// </summary>
        public void AskRadios()
        {
            Reply reply = comm.Request(Command.AskRadios, (byte)Global.Informations.Page);
            if (reply == null || !reply.Accepted) return;
            foreach (Radio radio in Enum.GetValues(typeof(Radio)))
            {
                int offset = (int)radio * 2;
                if (offset + 2 <= reply.Data.Length)
                    Global.Informations.GetRadioProperty(radio).Value = BitConverter.ToUInt16(reply.Data, offset);
            }
        }

        /// <summary>
        /// A single 0 resets the Bluetooth password; four digits set a new one.
        /// </summary>
        public bool? SetPassword(params byte[] password)
        {
            return Update(Command.SetPassword, password);
        }

        public bool? sendBinding()
        {
            return Update(Command.Binding);
        }

        /// <summary>
        /// The unit takes the sticks as they are now as its custom fail-safe.
        /// </summary>
        public bool? sendCustomFailSafe()
        {
            return Update(Command.CustomFailSafe);
        }

        /// <summary>
        /// Asks for the items by matrix; the unit answers their values, four bytes each, in the
        /// order asked.
        /// </summary>
        private bool AskAll(Command command, Property[] properties)
        {
            byte[] data = new byte[properties.Length * 2];
            for (int i = 0; i < properties.Length; ++i) properties[i].matrix.CopyTo(data, i * 2);

            Reply reply = comm.Request(command, data);
            if (reply == null || !reply.Accepted || reply.Data.Length != properties.Length * 4) return false;
            for (int i = 0; i < properties.Length; ++i) properties[i].Value = BitConverter.ToSingle(reply.Data, i * 4);
            return true;
        }

        /// <summary>
        /// An item update is its two matrix bytes and the four bytes of its raw Value.
        /// </summary>
        private static byte[] Records(params Property[] properties)
        {
            byte[] data = new byte[properties.Length * 6];
            for (int i = 0; i < properties.Length; ++i)
            {
                properties[i].matrix.CopyTo(data, i * 6);
                BitConverter.GetBytes(properties[i].Value).CopyTo(data, i * 6 + 2);
            }
            return data;
        }
    }
}
