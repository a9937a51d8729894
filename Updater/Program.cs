using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace Updater
{
    /// <summary>
    /// Started by iUpdate in the program's folder once DREVO.new is downloaded: waits until
    /// DREVO.exe can be replaced, replaces it with DREVO.new and starts it again.
    /// </summary>
    static class Program
    {
        static void Main()
        {
            while (true)
            {
                try
                {
                    File.Delete("DREVO.exe");
                    File.Move("DREVO.new", "DREVO.exe");
                    break;
                }
                catch (Exception)
                {
                    // DREVO.exe is still running.
                    Thread.Sleep(500);
                }
            }
            Process.Start("DREVO.exe");
        }
    }
}
