/*
 * Checks the device type and refuses to start on a Smartphone; otherwise it runs the main form
 * until it closes. Any exception that escapes the form is caught here. The crash text is written
 * to a timestamped file beside the executable: the exception chain first, then device, OS, screen
 * and memory details. CrashReporter.exe is then started with that file's name.
 */
using System;
using System.Windows.Forms;
using Departure;
using GarnoRen.Utils;

namespace Departure
{
    static class Program
    {
        /// <summary>
        /// Der Haupteinstiegspunkt für die Anwendung.
        /// </summary>
        [MTAThread]
        static void Main()
        {
            // On a Smartphone the warning is shown and Main returns before any form exists, so no
            // message loop ever runs.
            if(Platform.GetDeviceType() == "Smartphone")
            {
                MessageBox.Show("Departure is not yet designed for Smartphones.", "Departure", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                return;
            }

            try
            {
                // Exceptions thrown in event handlers leave the message loop, as on the device.
                // Mono's loop hands them to ThreadException instead, so they are thrown on from there.
                Application.SetUnhandledExceptionMode(UnhandledExceptionMode.ThrowException);
                // Capture(...).Throw() rethrows the exception with its original stack trace kept,
                // so it reaches the catch below with its real origin.
                Application.ThreadException += delegate(object sender, System.Threading.ThreadExceptionEventArgs e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.Exception).Throw(); };
                Application.Run(new Departure.frmMain());
            }
            catch(Exception ex)
            {
                // The full chain comes first in the file; the device details gathered in sb follow
                // after a dashed separator.
                string ExceptionText = ExceptionHandling.ConstructFullExceptionChainString(ex);
                // Location's directory is the program folder, so the crash file lands next to the
                // executable.
                string Path = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
                
                // Save stack trace locally
                string FileName = "Crash" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".txt";
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                string Model = "";
                // Model stays empty unless the registry read returns 0.
                if(GarnoRen.Utils.Registry.GetStringValue(GarnoRen.Utils.Registry.HKLM, @"\System\Platform", "OEMString", ref Model) == 0)
                    Model = Model.Substring(0, Model.IndexOf('\0')); // get rid of trailing NULL characters at end of string
                sb.AppendLine("Model: " + Model);
                sb.AppendLine("Type: " + Platform.GetDeviceType());
                // The build number and the AKU version are joined with a dot inside the
                // parentheses after the platform and version.
                sb.AppendLine("OS: " + System.Environment.OSVersion.Platform.ToString() + " " + System.Environment.OSVersion.Version.ToString() + " (Build " + System.Environment.OSVersion.Version.Build.ToString() + "." + Platform.GetAKUVersion()  + ")");
                sb.AppendLine("Resolution: " + System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width.ToString() + "x" + System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height.ToString());
                GarnoRen.Utils.Utilities.MemoryStatus MemStatus = new GarnoRen.Utils.Utilities.MemoryStatus();
                // The three memory lines are written only when the call returns true; each shows
                // available and then total as raw numbers.
                if(GarnoRen.Utils.Utilities.GlobalMemoryStatusWinCE(MemStatus) == true)
                {
                    sb.AppendLine("Physical Memory: " + MemStatus.ullAvailPhys.ToString() + " / " + MemStatus.ullTotalPhys.ToString());
                    sb.AppendLine("Virtual Memory: " + MemStatus.ullAvailVirtual.ToString() + " / " + MemStatus.ullTotalVirtual.ToString());
                    sb.AppendLine("PageFile: " + MemStatus.ullAvailPageFile.ToString() + " / " + MemStatus.ullTotalPageFile.ToString());
                }
                // This StreamWriter constructor overwrites an existing file, so two crashes in the
                // same second share one name and the later one replaces the earlier.
                using(System.IO.StreamWriter sw = new System.IO.StreamWriter(Path + "\\" + FileName))
                {
                    sw.Write(ExceptionText + "\r\n-----------------\r\n" + sb.ToString());
                    sw.Flush();
                }
                
                // Call CrashReporter with file
                System.Diagnostics.Process p = new System.Diagnostics.Process();
                // Only the bare file name is passed, not the full path. Start does not wait, so
                // Main returns while the reporter runs.
                p.StartInfo = new System.Diagnostics.ProcessStartInfo(Path + "\\CrashReporter.exe", FileName);
                p.Start();
            }
        }
    }
}
