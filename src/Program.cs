/*
 * Switches the working directory to the folder named by the TEMP environment variable, then runs
 * mcbuilder.exe there with no arguments and echoes its standard output between start and finish
 * markers. Errors of the filtered types from either step are printed, and any other exception
 * propagates.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Diagnostics;

namespace ConsoleApp1 {
    class Program {
        private static bool runpro (string proc_name, string proc_arg)
        {
            // A null name returns false, while an empty name skips launching and still returns
            // true.
            if (null == proc_name) return false;
            if (proc_name.Length > 0) {
                Console.WriteLine (string.Format (">>> [{0}] {1}", proc_name, proc_arg));

                using Process process = Process.Start (
                    new ProcessStartInfo {
                        FileName = proc_name, //Include path if file not in pth
                        UseShellExecute = false,
                        RedirectStandardOutput = true,
                        RedirectStandardError = true,
                        CreateNoWindow = true,
                        Arguments = proc_arg
                    }
                );
                // Standard error is drained asynchronously so the child cannot stall on a full
                // error pipe while standard output is read.
                process.BeginErrorReadLine ();
                string output = process.StandardOutput.ReadToEnd ();
                process.WaitForExit ();
                // Collapses each "\r\r\n" into "\n", so "a\r\r\nb" prints as "a\nb".
                Console.Write (output.Replace ("\r\r\n", "\n"));
                Console.WriteLine (string.Format ("<<< [{0}] finished", proc_name));
            }
            return true;
        }

        static void Main(string[] args)
        {
            try {
                Console.WriteLine("Current directory: {0}", Directory.GetCurrentDirectory());
                // An unset TEMP passes null, whose ArgumentNullException is an ArgumentException
                // and is caught here.
                Directory.SetCurrentDirectory(Environment.GetEnvironmentVariable("TEMP"));
            } catch (Exception e) when (e is DirectoryNotFoundException || e is ArgumentException) {
                Console.WriteLine("The specified directory does not exist. {0}", e);
            }
            Console.WriteLine("Current directory: {0}", Directory.GetCurrentDirectory());
            try {
                // A start failure, such as the executable not being found, surfaces as a
                // Win32Exception.
                runpro ("mcbuilder.exe", "");
            } catch (Exception e) when (e is DirectoryNotFoundException || e is Win32Exception) {
                Console.WriteLine("Error: {0}", e);
            }
        }
    }
}
