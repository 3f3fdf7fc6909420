// A stand-in for the GH57 unit, which is a device and is not rebuilt: it answers the serial
// protocol on a port as a unit would, holding real state (values by matrix, boot mode, password,
// fail-safe), so that the program's Communicator can be tested against it.
// Usage: GH57Unit <port path> <firmware version e.g. 1.0.3> [--boot]
// Standard input takes lines such as "Thr 1800" to set a channel's raw value.
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Threading;

namespace Norremex.Stubs
{
    internal static class Unit
    {
        private static readonly string[] channels = { "Ail", "Ele", "Pit", "Rud", "Thr", "Gear", "Aux1", "Aux2", "Magnet_Detect" };
        private static readonly ushort[] radios = { 1024, 1024, 1024, 1024, 1024, 1024, 1024, 1024, 0 };
        private static readonly Dictionary<int, float> paramData = new Dictionary<int, float>();
        private static readonly Dictionary<int, float> setupData = new Dictionary<int, float>();
        private static ushort[] failSafe;
        private static byte[] password = { 0, 0, 0, 0 };
        private static byte[] version;
        private static bool boot;

        private static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("Usage: GH57Unit <port path> <firmware version e.g. 1.0.3> [--boot]");
                return 2;
            }
            version = Array.ConvertAll(args[1].Split('.'), byte.Parse);
            boot = args.Length > 2 && args[2] == "--boot";

            using (SerialPort port = new SerialPort(args[0], 115200))
            {
                port.Open();
                new Thread(ReadSticks) { IsBackground = true }.Start();
                Console.WriteLine("ready");
                while (true)
                {
                    if (port.ReadByte() != 0xAA || port.ReadByte() != 0x55) continue;
                    byte command = Read(port, 1)[0];
                    byte[] length = Read(port, 2);
                    byte[] data = Read(port, length[0] | length[1] << 8);
                    int sum = command + length[0] + length[1];
                    foreach (byte b in data) sum += b;
                    if (Read(port, 1)[0] != (byte)sum) continue;

                    byte[] answer = Answer(command, data);
                    Send(port, answer == null ? (byte)(command | 0x80) : command, answer ?? new byte[0]);
                }
            }
        }

        /// <summary>
        /// The reply data to a request, or null to refuse it.
        /// </summary>
        private static byte[] Answer(byte command, byte[] data)
        {
            if (command == 0x01) return new byte[] { (byte)(boot ? 1 : 2) };
            if (command == 0x02)
            {
                if (data.Length != 1 || data[0] < 1 || data[0] > 2) return null;
                boot = data[0] == 1;
                return new byte[0];
            }
            if (boot) return null;
            switch (command)
            {
                case 0x03: return data.Length == 1 ? new byte[0] : null;
                case 0x04: return version;
                case 0x10: return Ask(paramData, data);
                case 0x11: return Store(paramData, data);
                case 0x12: return Ask(setupData, data);
                case 0x13: return Store(setupData, data);
                case 0x20:
                    if (data.Length != 1) return null;
                    byte[] values = new byte[radios.Length * 2];
                    lock (radios) Buffer.BlockCopy(radios, 0, values, 0, values.Length);
                    return values;
                case 0x30:
                    if (data.Length == 1 && data[0] == 0) password = new byte[4];
                    else if (data.Length == 4 && Array.TrueForAll(data, d => d <= 9)) password = data;
                    else return null;
                    return new byte[0];
                case 0x31: return new byte[0];
                case 0x32:
                    lock (radios) failSafe = (ushort[])radios.Clone();
                    return new byte[0];
                default: return null;
            }
        }

        private static byte[] Ask(Dictionary<int, float> store, byte[] data)
        {
            if (data.Length % 2 != 0) return null;
            byte[] values = new byte[data.Length * 2];
            for (int i = 0; i < data.Length; i += 2)
            {
                store.TryGetValue(data[i] << 8 | data[i + 1], out float value);
                BitConverter.GetBytes(value).CopyTo(values, i * 2);
            }
            return values;
        }

        private static byte[] Store(Dictionary<int, float> store, byte[] data)
        {
            if (data.Length % 6 != 0) return null;
            for (int i = 0; i < data.Length; i += 6) store[data[i] << 8 | data[i + 1]] = BitConverter.ToSingle(data, i + 2);
            return new byte[0];
        }

        private static void Send(SerialPort port, byte command, byte[] data)
        {
            byte[] frame = new byte[data.Length + 6];
            frame[0] = 0xAA;
            frame[1] = 0x55;
            frame[2] = command;
            frame[3] = (byte)data.Length;
            frame[4] = (byte)(data.Length >> 8);
            data.CopyTo(frame, 5);
            int sum = 0;
            for (int i = 2; i < frame.Length - 1; ++i) sum += frame[i];
            frame[frame.Length - 1] = (byte)sum;
            port.Write(frame, 0, frame.Length);
        }

        private static byte[] Read(SerialPort port, int count)
        {
            byte[] buffer = new byte[count];
            for (int read = 0; read < count; ) read += port.Read(buffer, read, count - read);
            return buffer;
        }

        /// <summary>
        /// Sets channels from lines such as "Thr 1800".
        /// </summary>
        private static void ReadSticks()
        {
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                string[] parts = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                int channel = parts.Length == 2 ? Array.IndexOf(channels, parts[0]) : -1;
                if (channel >= 0 && ushort.TryParse(parts[1], out ushort value))
                {
                    lock (radios) radios[channel] = value;
                }
                else
                {
                    Console.Error.WriteLine("Unknown line: " + line);
                }
            }
        }
    }
}
