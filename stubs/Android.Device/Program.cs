// Device stand-in (host of the app): its command line; starts the API stand-in in-process unless --api names one.
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Android.Device
{
    public static class Program
    {
        /// <summary>
        /// --api URL (an API stand-in already running) or --catalog DIR [--api-data DIR] (one started here on a
        /// free loopback port); --data DIR (the app's data folder), --device-id ID, --log FILE (logcat), --offline (start
        /// with no connection).
        /// Then one command per line on stdin (see Phone.Execute).
        /// </summary>
        public static async Task Main(string[] args)
        {
            string Arg(string name) { var i = Array.LastIndexOf(args, name); return i >= 0 && i + 1 < args.Length ? args[i + 1] : null; }
            var api = Arg("--api");
            if (api == null)
            {
                var apiArgs = new[] { "--port", "0", "--catalog", Arg("--catalog") ?? System.IO.Path.Combine(AppContext.BaseDirectory, "catalog") };
                if (Arg("--api-data") is string apiData)
                    apiArgs = apiArgs.Concat(new[] { "--data", apiData }).ToArray();
                api = (await PelriRiaApi.Program.StartAsync(apiArgs)).Urls.First();
            }
            var log = Arg("--log") is string logFile ? new System.IO.StreamWriter(logFile, true) { AutoFlush = true } : null;
            if (args.Contains("--offline"))
                Phone.SetOnline(false);
            var phone = Phone.Start(api, Arg("--data") ?? System.IO.Path.Combine(System.IO.Path.GetTempPath(), "android-data"), Arg("--device-id"), log);
            Console.WriteLine($"device ready: data {App.AndroidHost.DataFolder}, device id {App.AndroidHost.DeviceId}, API {api}");
            Console.Write(phone.Events());
            while (true)
            {
                if (!Console.IsInputRedirected)
                    Console.Write("> ");
                var line = Console.ReadLine();
                var output = line == null ? null : phone.Execute(line);
                if (output == null)
                    break;
                Console.Write(output);
            }
        }
    }
}
