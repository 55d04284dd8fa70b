using System;
using System.Diagnostics;
using System.IO;
using NLog;

namespace com.renranex.MoneyMessage.OutlookAddin
{
    internal class Updater
    {
        public void CheckAndInstall()
        {
            if (!IsExeAvailable())
            {
                return;
            }

            // The relative name resolves against the current working directory, for both the
            // existence check and the start.
            var p = Process.Start(new ProcessStartInfo("updater.exe", "/silentall"));
            // Waits at most 5 seconds, 5000 ms; an updater still running is left alone and nothing
            // is logged.
            if (!p.WaitForExit(Convert.ToInt32(TimeSpan.FromSeconds(5).TotalMilliseconds)))
                return;

            // Only a non-zero exit code within the wait is logged.
            if (p.ExitCode == 0)
                return;

            LogManager.GetCurrentClassLogger().Info($"updater returned with exitCode {p.ExitCode}");
        }

        private bool IsExeAvailable()
        {
            return File.Exists("updater.exe");
        }
    }
}
