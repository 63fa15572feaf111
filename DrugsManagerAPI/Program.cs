/*
 * Starts the web host only if this process is first to create the named mutex. A second launch
 * finds that the mutex already exists and returns at once. The static field keeps the Mutex
 * referenced while the host runs.
 */
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Hosting;
using System.Threading;

namespace DrugsManagerAPI
{
    public class Program
    {
        private static Mutex mutex;
        public static void Main(string[] args)
        {
            bool isApplicationNew;
            mutex = new Mutex(true, "BFDInterface", out isApplicationNew);
            if (!isApplicationNew)
                return;
            CreateHostBuilder(args).Build().Run();
        }

        public static IHostBuilder CreateHostBuilder(string[] args) =>
            Host.CreateDefaultBuilder(args)
                .ConfigureWebHostDefaults(webBuilder =>
                {
                    webBuilder.UseStartup<Startup>();
                });
    }
}
