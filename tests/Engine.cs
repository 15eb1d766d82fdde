using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;

namespace CynoFen.Tests
{
    /// <summary>
    /// Starts the built program as its users do, "dotnet CynoFen.dll options", in a fresh
    /// temporary working folder, and reads what it prints line by line.
    /// </summary>
    internal class Engine : IDisposable
    {
        public Process myProcess;

        public Engine(params string[] theOptions)
        {
            ProcessStartInfo theInfo = new ProcessStartInfo("dotnet");
            theInfo.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "CynoFen.dll"));
            foreach (string option in theOptions)
            {
                theInfo.ArgumentList.Add(option);
            }
            theInfo.WorkingDirectory = Directory.CreateTempSubdirectory("cynofen").FullName;
            theInfo.RedirectStandardInput = true;
            theInfo.RedirectStandardOutput = true;
            theInfo.UseShellExecute = false;
            myProcess = Process.Start(theInfo);
        }

        public void send(string theLine)
        {
            myProcess.StandardInput.WriteLine(theLine);
            myProcess.StandardInput.Flush();
        }

        /// <summary>
        /// The next line printed, or null once the program has ended.
        /// </summary>
        public string line()
        {
            Task<string> theRead = myProcess.StandardOutput.ReadLineAsync();
            if (!theRead.Wait(TimeSpan.FromSeconds(120)))
            {
                throw new TimeoutException("the program printed nothing for two minutes");
            }
            return theRead.Result;
        }

        /// <summary>
        /// The lines up to the blank line that ends a GTP reply.
        /// </summary>
        public List<string> reply()
        {
            List<string> theLines = new List<string>();
            string theLine = line();
            while (theLine != null && theLine != string.Empty)
            {
                theLines.Add(theLine);
                theLine = line();
            }
            return theLines;
        }

        public List<string> ask(string theCommand)
        {
            send(theCommand);
            return reply();
        }

        public List<string> readToEnd()
        {
            List<string> theLines = new List<string>();
            for (string theLine = line(); theLine != null; theLine = line())
            {
                theLines.Add(theLine);
            }
            myProcess.WaitForExit();
            return theLines;
        }

        public void Dispose()
        {
            if (!myProcess.HasExited)
            {
                myProcess.Kill(true);
            }
            myProcess.Dispose();
        }
    }
}
