using System;
using System.Diagnostics;

namespace Norremex.Melnelix
{
    class DIFxPrecursor
    {
        public static int Main(string[] args)
        {
            Process process = null;
            // Starts as failure, so any exception before the exit code is read makes Main return
            // 1.
            int result = 1;
            try
            {
                process = new Process();

                //检查系统平台
                string platform = System.Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE", EnvironmentVariableTarget.Machine).ToLower();

                //Build the path of the installer tool for this platform.
                string exePath = AppDomain.CurrentDomain.BaseDirectory + "dpinst_" + platform + ".exe";

                //Pass this program's arguments on to the installer tool.
                string arguments = "";
                foreach (string s in args)
                {
                    arguments += s + " ";
                }

                // With PROCESSOR_ARCHITECTURE set to AMD64, this starts dpinst_amd64.exe from this
                // program's own directory.
                ProcessStartInfo processInfo = new ProcessStartInfo(exePath, arguments);
                processInfo.CreateNoWindow = true;
                // Redirecting the standard streams requires UseShellExecute to be false.
                processInfo.UseShellExecute = false;

                //Redirect the output to capture the console output.
                processInfo.RedirectStandardOutput = true;
                processInfo.RedirectStandardInput = true;
                processInfo.RedirectStandardError = true;

                process.StartInfo = processInfo;
                process.Start();

                process.WaitForExit();

                // Only the upper 16 bits decide success, so the lower half may carry any value: an
                // exit code of 0x00000102 gives 0, while 0x80010000 gives 1.
                result = ((process.ExitCode & 0xFFFF0000) == 0) ? 0 : 1;
            }
            catch (System.ComponentModel.Win32Exception ex)
            {
                System.Console.WriteLine("Win32 Exception：{0}", ex.ToString());
            }
            catch (System.Exception ex)
            {
                System.Console.WriteLine("Exception：{0}", ex.ToString());
            }
            finally
            {
                // Runs after both success and failure, releasing the process handle before
                // returning.
                process.Close();
                process.Dispose();
                process = null;
            }

            return result;
        }
    }
}
