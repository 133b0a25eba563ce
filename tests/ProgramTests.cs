/*
 * Runs the built ConsoleApp1 executable as a child process with chosen TEMP and PATH values, then
 * asserts on its captured standard output. Each test calls run one or more times and checks for
 * relay markers, the directory report or an error text.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace ConsoleApp1.Tests {
    public class ProgramTests {
        private static string run (string temp, bool withTool = true)
        {
            string stubs = Path.GetFullPath (Path.Combine (AppContext.BaseDirectory, "../../../../stubs"));
            ProcessStartInfo info = new ProcessStartInfo (Path.Combine (AppContext.BaseDirectory, "ConsoleApp1")) {
                RedirectStandardOutput = true
            };
            info.Environment["TEMP"] = temp;
            // Putting the stubs folder first, colon-separated, lets the stub tool be found;
            // without it the launch is expected to fail.
            info.Environment["PATH"] = (withTool ? stubs + ":" : "") + Environment.GetEnvironmentVariable ("PATH");
            Process process = Process.Start (info);
            // Reading to the end before waiting keeps a full output pipe from blocking the child.
            string output = process.StandardOutput.ReadToEnd ();
            process.WaitForExit ();
            return output;
        }

        [Fact]
        public void RelaysToolOutputFromTemp ()
        {
            string temp = Directory.CreateTempSubdirectory ().FullName;
            string output = run (temp);
            Assert.Contains ("Current directory: " + temp + "\n>>> [mcbuilder.exe] \nmcbuilder ran in " + temp + "\n<<< [mcbuilder.exe] finished", output);
            Assert.DoesNotContain ("stderr", output);
            Assert.Contains ("Error: System.ComponentModel.Win32Exception", run (temp, false));
        }

        [Fact]
        public void MissingTempStillRunsTool ()
        {
            // A fresh GUID name gives a TEMP directory that does not exist.
            string output = run (Path.Combine (Path.GetTempPath (), Guid.NewGuid ().ToString ()));
            Assert.Contains ("The specified directory does not exist.", output);
            Assert.Contains ("<<< [mcbuilder.exe] finished", output);
            Assert.Contains ("<<< [mcbuilder.exe] finished", run (null));
        }
    }
}
