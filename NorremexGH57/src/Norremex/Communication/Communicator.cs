using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Management;

namespace Norremex.Communication
{
    /// <summary>
    /// Requests the unit understands. A reply carries the request's command; a refusal carries it
    /// with the high bit set.
    /// </summary>
    public enum Command : byte
    {
        AskBootState = 0x01,
        Reset = 0x02,
        UISource = 0x03,
        AskVersion = 0x04,
        AskParamData = 0x10,
        UpdateParamData = 0x11,
        AskSetupData = 0x12,
        UpdateSetupData = 0x13,
        AskRadios = 0x20,
        SetPassword = 0x30,
        Binding = 0x31,
        CustomFailSafe = 0x32
    }

    public enum BootState : byte
    {
        NoAnswer = 0,
        Boot = 1,
        Application = 2
    }

    public class SerialDevice
    {
        public string PortName { get; set; }
    }

    public class Reply
    {
        public bool Accepted { get; set; }
        public byte[] Data { get; set; }
    }

    /// <summary>
    /// The frame layer over the unit's serial port. A frame is 0xAA 0x55, the command, the data
    /// length (two bytes, low first), the data and a checksum: the low byte of the sum of command,
    /// length and data bytes.
    /// </summary>
    public class Communicator
    {
        public const int BaudRate = 115200;
        public const int ReplyTimeout = 500;
        private const byte Header1 = 0xAA;
        private const byte Header2 = 0x55;
        private const byte Refused = 0x80;

        private readonly string portName;
        private readonly Action loseConnected;
        private readonly EventArrivedEventHandler deviceRemove;
        private readonly object sync = new object();
        private SerialPort port;
        private ManagementEventWatcher watcher;

        public Communicator(string portName, Action loseConnected, EventArrivedEventHandler deviceRemove)
        {
            this.portName = portName;
            this.loseConnected = loseConnected;
            this.deviceRemove = deviceRemove;
        }

        /// <summary>
        /// The serial ports of plugged-in devices whose plug-and-play id holds usbID.
        /// </summary>
        public static SerialDevice[] findSerialDevices(string usbID)
        {
            List<SerialDevice> devices = new List<SerialDevice>();
            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT Name, PNPDeviceID FROM Win32_PnPEntity WHERE Name LIKE '%(COM%'"))
            {
                foreach (ManagementBaseObject device in searcher.Get())
                {
                    string pnpID = (string)device["PNPDeviceID"];
                    string name = (string)device["Name"];
                    if (pnpID == null || pnpID.IndexOf(usbID, StringComparison.OrdinalIgnoreCase) < 0) continue;
                    int start = name.LastIndexOf("(COM") + 1;
                    devices.Add(new SerialDevice { PortName = name.Substring(start, name.IndexOf(')', start) - start) });
                }
            }
            return devices.ToArray();
        }

        public bool Open()
        {
            lock (sync)
            {
                try
                {
                    port = new SerialPort(portName, BaudRate);
                    port.WriteTimeout = ReplyTimeout;
                    port.Open();
                }
                catch (Exception e)
                {
                    Log.ToConsole(LogMsgType.Error, "Open " + portName + ": " + e.Message);
                    port = null;
                    return false;
                }

                try
                {
                    watcher = new ManagementEventWatcher(new WqlEventQuery("SELECT * FROM __InstanceDeletionEvent WITHIN 1 WHERE TargetInstance ISA 'Win32_PnPEntity' AND TargetInstance.Name LIKE '%(" + portName + ")%'"));
                    watcher.EventArrived += deviceRemove;
                    watcher.Start();
                }
                catch (PlatformNotSupportedException)
                {
                    watcher = null;
                }
                return true;
            }
        }

        public void Close()
        {
            lock (sync)
            {
                if (watcher != null)
                {
                    watcher.EventArrived -= deviceRemove;
                    watcher.Stop();
                    watcher.Dispose();
                    watcher = null;
                }
                if (port != null)
                {
                    try { port.Close(); }
                    catch (IOException) { }
                    port = null;
                }
            }
        }

        /// <summary>
        /// Sends one request frame and waits for its reply: null when none comes in time. A port
        /// that fails drops the link and calls loseConnected.
        /// </summary>
        public Reply Request(Command command, params byte[] data)
        {
            lock (sync)
            {
                if (port == null) return null;
                try
                {
                    port.DiscardInBuffer();
                    byte[] frame = new byte[data.Length + 6];
                    frame[0] = Header1;
                    frame[1] = Header2;
                    frame[2] = (byte)command;
                    frame[3] = (byte)data.Length;
                    frame[4] = (byte)(data.Length >> 8);
                    Array.Copy(data, 0, frame, 5, data.Length);
                    frame[frame.Length - 1] = Checksum(frame, 2, frame.Length - 3);
                    Log.ToConsole(LogMsgType.Outgoing, BitConverter.ToString(frame));
                    port.Write(frame, 0, frame.Length);
                    return ReadReply(command, DateTime.Now.AddMilliseconds(ReplyTimeout));
                }
                catch (TimeoutException)
                {
                    return null;
                }
                catch (Exception e) when (e is IOException || e is InvalidOperationException || e is UnauthorizedAccessException)
                {
                    Log.ToConsole(LogMsgType.Error, "Port " + portName + " failed: " + e.Message);
                    Close();
                    loseConnected();
                    return null;
                }
            }
        }

        private Reply ReadReply(Command command, DateTime deadline)
        {
            while (Read(1, deadline)[0] != Header1 || Read(1, deadline)[0] != Header2) { }
            byte[] head = Read(3, deadline);
            byte[] rest = Read(head[1] | head[2] << 8, deadline);
            byte checksum = Read(1, deadline)[0];

            byte[] frame = new byte[head.Length + rest.Length];
            head.CopyTo(frame, 0);
            rest.CopyTo(frame, head.Length);
            Log.ToConsole(LogMsgType.Incoming, BitConverter.ToString(frame));
            if (checksum != Checksum(frame, 0, frame.Length) || (head[0] & ~Refused) != (byte)command) return null;
            return new Reply { Accepted = head[0] == (byte)command, Data = rest };
        }

        private byte[] Read(int count, DateTime deadline)
        {
            byte[] buffer = new byte[count];
            for (int read = 0; read < count; )
            {
                int left = (int)(deadline - DateTime.Now).TotalMilliseconds;
                if (left <= 0) throw new TimeoutException();
                port.ReadTimeout = left;
                read += port.Read(buffer, read, count - read);
            }
            return buffer;
        }

        private static byte Checksum(byte[] bytes, int offset, int count)
        {
            int sum = 0;
            for (int i = offset; i < offset + count; ++i) sum += bytes[i];
            return (byte)sum;
        }
    }
}
