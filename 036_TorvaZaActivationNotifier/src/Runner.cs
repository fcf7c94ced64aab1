/*
 * Starts a program from the folder of the executing assembly with no window, captures its standard
 * output and returns its exit code. It returns -1 when no file name is given, when the program
 * cannot be started, or when it runs past the timeout in milliseconds.
 */
using System;
using System.Diagnostics;
using System.ComponentModel;
using System.IO;
using System.Reflection;

namespace TorvaZa.ActivationNotifier
    {
    class Runner
        {
        public int Run(string fileName, string arguments, int timeout, out string output)
            {
            int retVal = -1;
            output = string.Empty;

            if (string.IsNullOrEmpty(fileName) )
                {
                return retVal;
                }

            Process proc = new Process();

            String localFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            proc.StartInfo.FileName = Path.Combine(localFolder, fileName);
            proc.StartInfo.Arguments = arguments;
            proc.StartInfo.UseShellExecute = false;
            proc.StartInfo.RedirectStandardOutput = true;
            proc.StartInfo.CreateNoWindow = true;
            proc.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;

                {
                try
                   {
                   proc.Start();
                   // Output is read while waiting, and the exit code is only read once the
                   // process has exited within the timeout.
                   var readTask = proc.StandardOutput.ReadToEndAsync();
                   // Reading stdout while waiting keeps a child that writes a lot from blocking on
                   // a full pipe; on timeout, output stays empty and -1 is returned.
                   if (proc.WaitForExit( timeout ))
                      {
                      output = readTask.Result;

                      // lets get the return code from checkActivation
                      retVal = proc.ExitCode;
                      }
                   }
                catch( System.ComponentModel.Win32Exception )
                   {
                   }
                finally 
                   {
                   // Close frees the process handle whether or not the program finished.
                   proc.Close();                   
                   }
			}

            return retVal;
            }
        }
    }
