// The stand-in Outlook program's start: the add-in, the user, then commands on standard input.
using System;
using System.Threading;
using System.Windows.Forms;

namespace OutlookHost
{
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            if (args.Length != 3)
            {
                Console.Error.WriteLine("usage: OutlookHost.exe ADDIN.dll \"USER NAME\" USER@ADDRESS");
                return 2;
            }

            var host = new Host(args[0], args[1], args[2]);
            Console.WriteLine("Outlook stand-in ready for " + args[2] + ". " + Host.Help);
            // Commands are read on their own thread and run on this one, inside its message loop, as the
            // add-in's timer and dialogs need.
            Action<string> output = text =>
            {
                Console.WriteLine(text);
                if (host.Closed) Application.ExitThread();
            };
            var reader = new Thread(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null)
                {
                    host.Post(line, output);
                }

                host.Post("quit", output);
            }) { IsBackground = true };
            reader.Start();
            Application.Run();
            return 0;
        }
    }
}
