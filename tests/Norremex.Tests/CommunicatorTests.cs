using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Norremex.Communication;
using Xunit;

namespace Norremex.Tests
{
    /// <summary>
    /// The Communicator over a socat pty pair: port A is the program's, port B the unit's side,
    /// where the GH57 stand-in (stubs/GH57Unit) runs or nothing answers.
    /// </summary>
    public class CommunicatorTests : IDisposable
    {
        private const int StartTimeout = 10000;

        private readonly string folder = Path.Combine(Path.GetTempPath(), "gh57-" + Guid.NewGuid().ToString("N"));
        private readonly List<Process> processes = new List<Process>();
        private Communicator comm;
        private int lost;

        private string PortA => Path.Combine(folder, "A");
        private string PortB => Path.Combine(folder, "B");

        public CommunicatorTests()
        {
            Directory.CreateDirectory(folder);
        }

        [Fact]
        public void A_setup_value_written_by_matrix_reads_back_from_the_unit()
        {
            StartPair();
            StartUnit(PortB, "1.0.3");
            Open(PortA);
            byte[] value = BitConverter.GetBytes(37.5f);

            Reply update = comm.Request(Command.UpdateSetupData, new byte[] { 11, 2 }.Concat(value).ToArray());
            Reply ask = comm.Request(Command.AskSetupData, 11, 2);

            Assert.True(update.Accepted);
            Assert.True(ask.Accepted);
            Assert.Equal(value, ask.Data);
        }

        [Fact]
        public void A_request_to_a_silent_peer_gives_null_and_keeps_the_link()
        {
            StartPair();
            Open(PortA);

            Assert.Null(comm.Request(Command.AskBootState));
            Assert.Equal(0, lost);
        }

        [Fact]
        public void A_peer_that_goes_away_drops_the_link()
        {
            Process socat = StartPair();
            Open(PortA);
            socat.Kill();
            socat.WaitForExit();

            Assert.Null(comm.Request(Command.AskBootState));
            Assert.Equal(1, lost);
        }

        [Fact]
        public void A_port_that_does_not_exist_does_not_open()
        {
            comm = new Communicator(Path.Combine(folder, "none"), () => ++lost, null);

            Assert.False(comm.Open());
        }

        public void Dispose()
        {
            if (comm != null) comm.Close();
            // The unit before the pty pair it sits on.
            processes.Reverse();
            foreach (Process process in processes)
            {
                if (!process.HasExited)
                {
                    process.Kill(true);
                    process.WaitForExit(StartTimeout);
                }
                process.Dispose();
            }
            Directory.Delete(folder, true);
        }

        private void Open(string port)
        {
            comm = new Communicator(port, () => ++lost, null);
            Assert.True(comm.Open());
        }

        private Process StartPair()
        {
            Process socat = Start("socat", "pty,raw,echo=0,link=" + PortA, "pty,raw,echo=0,link=" + PortB);
            Stopwatch watch = Stopwatch.StartNew();
            while (!File.Exists(PortA) || !File.Exists(PortB))
            {
                Assert.True(watch.ElapsedMilliseconds < StartTimeout && !socat.HasExited, "socat made no pty pair");
                Thread.Sleep(20);
            }
            return socat;
        }

        private void StartUnit(params string[] args)
        {
            string unit = Path.Combine(AppContext.BaseDirectory, "GH57Unit.dll");
            Process process = Start(Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet", new[] { unit }.Concat(args).ToArray());
            Task<string> line = process.StandardOutput.ReadLineAsync();
            Assert.True(line.Wait(StartTimeout), "the unit did not start");
            Assert.Equal("ready", line.Result);
        }

        private Process Start(string program, params string[] args)
        {
            ProcessStartInfo info = new ProcessStartInfo(program, args)
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                UseShellExecute = false
            };
            Process process = Process.Start(info);
            processes.Add(process);
            return process;
        }
    }
}
