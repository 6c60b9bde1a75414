/*
 * Starts the VendorExtraNet web host: Main builds the host from CreateHostBuilder and blocks in
 * Run until shutdown. The builder serves through Kestrel with IIS integration and hands service
 * and pipeline setup to Startup. It loads settings through SettingsHelper, which gets the module
 * name, environment and content root before its JSON files are added, and it replaces the default
 * logging providers.
 */
using System.IO;
using log4net;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using PelveTix.Base.Server.Classes.Tools;
using PelveTix.Shared.Core.Configuration;
using PelveTix.VendorExtraNet.Core.Configuration;

namespace PelveTix.VendorExtraNet.Server;

public class Program
{
    private const string moduleName = "VendorExtraNet";

    public static void Main(string[] args)
    {
        var host = CreateHostBuilder(args).Build();
        host.Run();
    }

    public static IHostBuilder CreateHostBuilder(string[] args)
    {
        return Host.CreateDefaultBuilder(args)
            .ConfigureWebHostDefaults(webBuilder =>
                {
                    webBuilder.UseKestrel();

                    webBuilder.UseStaticWebAssets();

                    // The content root is the process's working directory, so the ContentRootPath
                    // handed to SettingsHelper below depends on where the process is launched.
                    webBuilder.UseContentRoot(Directory.GetCurrentDirectory());

                    webBuilder.UseIISIntegration();

                    webBuilder.UseStartup<Startup>();
                    // Startup failures are kept and served as an error page instead of ending the
                    // process, and detailedErrors adds their details.
                    webBuilder.CaptureStartupErrors(true);
                    webBuilder.UseSetting("detailedErrors", "true");

                    webBuilder.ConfigureAppConfiguration((hostingContext, config) => {
                        var env = hostingContext.HostingEnvironment;
                        var applicationPath = env.ContentRootPath;
                        SettingsHelper.Init(moduleName, env.EnvironmentName, applicationPath);
                        // Add default settings including module specific and shared
                        SettingsHelper.AddJsonFiles(config);
                    });
                })
            .ConfigureLogging((ILoggingBuilder logging) => {
                // Removes the providers CreateDefaultBuilder registered, leaving only Debug,
                // Console and log4net.
                logging.ClearProviders();
                logging.AddDebug();
                logging.AddConsole();
                logging.AddLog4Net("log4net.config");
            });
    }
}
