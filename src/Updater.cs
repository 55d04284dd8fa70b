using System;
using System.Diagnostics;
using System.IO;
using NLog;

namespace com.renranex.MoneyMessage.OutlookAddin
{
    internal class Updater
    {
        // The add-in's own folder, not the host's working directory; the code base is the installed
        // file even where the host runs a shadow copy.
        private static readonly string ExePath = Path.Combine(Path.GetDirectoryName(new Uri(typeof(Updater).Assembly.EscapedCodeBase).LocalPath), "updater.exe");

        public void CheckAndInstall()
        {
            if (!IsExeAvailable())
            {
                return;
            }

            using (var p = Process.Start(new ProcessStartInfo(ExePath, "/silentall")))
            {
                // Waits at most 5 seconds, 5000 ms; an updater still running is left alone and nothing
                // is logged.
                if (!p.WaitForExit(Convert.ToInt32(TimeSpan.FromSeconds(5).TotalMilliseconds)))
                    return;

                // Only a non-zero exit code within the wait is logged.
                if (p.ExitCode == 0)
                    return;

                LogManager.GetCurrentClassLogger().Info($"updater returned with exitCode {p.ExitCode}");
            }
        }

        private bool IsExeAvailable()
        {
            return File.Exists(ExePath);
        }
    }
}
