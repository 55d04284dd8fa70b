// Starts the payment service and ticker stand-in: PayService.exe [--port 5080] [--balance 100] [--xrpusd 0.5] [--xrpeur 0.45]
using System;
using System.Globalization;
using System.Threading;

namespace PayService
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            string Option(string name, string fallback)
            {
                var i = Array.IndexOf(args, "--" + name);
                return i >= 0 && i + 1 < args.Length ? args[i + 1] : fallback;
            }

            decimal Number(string name, string fallback) => decimal.Parse(Option(name, fallback), CultureInfo.InvariantCulture);

            var port = int.Parse(Option("port", "5080"));
            new PayService(port, Number("balance", "100"), Number("xrpusd", "0.5"), Number("xrpeur", "0.45"), Console.Out).Start();
            Console.WriteLine($"payment service and ticker stand-in on http://127.0.0.1:{port}/");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
