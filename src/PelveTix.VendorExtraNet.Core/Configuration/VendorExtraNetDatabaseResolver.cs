/*
 * Registers the module's PostgreSQL database (SQL Server in the platform). AddDbContext adds a
 * scoped VendorExtraNetDatabaseManager context, a singleton options object serves the other
 * registrations, and transient storage, transaction handler and factory services are built on them.
 */
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using PelveTix.Auth.Contract.Definitions;
using PelveTix.Shared.Core.Configuration;
using PelveTix.VendorExtraNet.Core.Data;
using PelveTix.VendorExtraNet.Core.Definitions;

namespace PelveTix.VendorExtraNet.Core.Configuration
{
    public class VendorExtraNetDatabaseResolver : IDatabaseResolver
    {
        public string GetModuleName()
        {
            return VendorExtraNetModuleConstants.Name;
        }

        public string GetName()
        {
            return MethodBase.GetCurrentMethod().DeclaringType.Name;
        }

        public double GetSortOrder()
        {
            return VendorExtraNetModuleConstants.DefaultSortOrder;
        }

        public void Register(IServiceCollection services, string defaultConnectionString, int dbCompatibilityLevel)
        {
            // Migrations are looked up in the assembly that defines IVendorExtraNetStorage,
            // identified by its simple name.
            var migrationsStorageAssembly = typeof(IVendorExtraNetStorage).GetTypeInfo().Assembly.GetName().Name;
            // Dates are stored without time zone, as SQL Server's datetime2 stores them.
            AppContext.SetSwitch("Npgsql.EnableLegacyTimestampBehavior", true);
            services.AddDbContext<VendorExtraNetDatabaseManager>(options =>
                    options.UseNpgsql(defaultConnectionString, sql => sql.MigrationsAssembly(migrationsStorageAssembly)),
                ServiceLifetime.Scoped, ServiceLifetime.Scoped);

            // Options is needed for the singleton declarations
            var dbOptions = new DbContextOptionsBuilder<VendorExtraNetDatabaseManager>();
            // This builder is separate from the AddDbContext lambda, so it does not get the
            // migrations assembly setting. The compatibility level has no PostgreSQL meaning.
            dbOptions.UseNpgsql(defaultConnectionString);

            services.AddSingleton(dbOptions.Options);

            // Transient means each resolution constructs a new VendorExtraNetDatabaseManager,
            // distinct from the scoped instance AddDbContext provides.
            services.AddTransient<IVendorExtraNetStorage, VendorExtraNetDatabaseManager>();
            services.AddTransient<VendorExtraNetDbTransactionHandler>();
            services.AddTransient<IVendorExtraNetDbFactory, VendorExtraNetDbFactory>();
        }
    }
}
