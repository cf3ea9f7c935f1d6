using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace KinectTests
{
    public class GesturesTests
    {
        /// <summary>
        /// Starts KinectGestures.exe from its own build output with mono, on the display that the
        /// test run has. The window loads CyraVo.dll from its folder as it opens, and the program
        /// ends at once when it cannot.
        /// </summary>
        [Fact]
        public void ProgramOpensItsWindowWithThePlugIn()
        {
            var output = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            string exe = Path.Combine(output.Parent.Parent.Parent.Parent.FullName, "001_KinectGestures", "bin",
                output.Parent.Name, output.Name, "KinectGestures.exe");
            string recording = Path.GetTempFileName();
            File.WriteAllText(recording, Bodies.Record(Bodies.Standing()));
            var start = new ProcessStartInfo("mono", "\"" + exe + "\"")
            {
                UseShellExecute = false,
                RedirectStandardError = true,
                RedirectStandardOutput = true
            };
            start.EnvironmentVariables["KINECT_RECORDING"] = recording;

            using (var program = Process.Start(start))
            {
                bool ended = program.WaitForExit(5000);
                if (!ended)
                    program.Kill();
                string errors = program.StandardOutput.ReadToEnd() + program.StandardError.ReadToEnd();
                File.Delete(recording);
                Assert.False(ended, errors);
            }
        }
    }
}
