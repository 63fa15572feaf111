/*
 * Sets up services and the request pipeline. ConfigureServices registers code-page encodings and
 * loads log4net from the configuration/log4net element of log4net.config. It then registers a
 * singleton log factory, a per-request FactoryAccessor built from the DefaultConnection string,
 * and MVC. Configure routes exceptions to /Home/Error outside Development, serves static files,
 * and maps {controller}/{action} with Home/Index as the defaults.
 */
using DrugsManagerBL.Accessor;
using ItAptDirectCommon.Logging;
using log4net;
using log4net.Config;
using log4net.Repository.Hierarchy;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using System;
using System.Reflection;
using System.Text;
using System.Xml;

namespace DrugsManagerAPI
{
    public class Startup
    {
        public Startup(IConfiguration configuration)
        {
            Configuration = configuration;
        }

        public IConfiguration Configuration { get; }

        // This method gets called by the runtime. Use this method to add services to the container.
        public void ConfigureServices(IServiceCollection services)
        {
            // Without this provider .NET Core offers only a few built-in encodings, and
            // Encoding.GetEncoding for legacy code pages throws.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);

            XmlDocument doc = new XmlDocument();
            // The relative path resolves against the working directory, and a missing file throws
            // during startup.
            doc.Load("log4net.config");
            var repo = LogManager.CreateRepository(Assembly.GetEntryAssembly(), typeof(Hierarchy));
            XmlConfigurator.Configure(repo, doc["configuration"]["log4net"]);

            services.AddSingleton<ILogFactory, LogSystem>();
            // Runs once per request scope, so each request reads the connection string and gets
            // its own FactoryAccessor.
            services.AddScoped<IFactoryAccessor>(provider =>
            {
                var logFactory = provider.GetRequiredService<ILogFactory>();
                var connectionStr = Configuration.GetConnectionString("DefaultConnection");
                return new FactoryAccessor(connectionStr, logFactory);
            });

            services.AddControllersWithViews();
        }

        // This method gets called by the runtime. Use this method to configure the HTTP request pipeline.
        public void Configure(IApplicationBuilder app, IWebHostEnvironment env)
        {
            if (env.IsDevelopment())
            {
                app.UseDeveloperExceptionPage();
            }
            else
            {
                app.UseExceptionHandler("/Home/Error");
            }
            app.UseStaticFiles();

            app.UseRouting();

            app.UseAuthorization();

            app.UseEndpoints(endpoints =>
            {
                endpoints.MapControllerRoute(
                    name: "default",
                    pattern: "{controller=Home}/{action=Index}");
            });
        }
    }
}
