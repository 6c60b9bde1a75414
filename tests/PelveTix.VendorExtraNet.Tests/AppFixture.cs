using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Npgsql;
using PelveTix.VendorExtraNet.Server;

namespace PelveTix.VendorExtraNet.Tests;

/// <summary>
/// The program as Program and Startup join it, on a test database that is created anew for each
/// test run (PostgreSQL on 127.0.0.1, as .ci/run starts it).
/// </summary>
public class AppFixture : WebApplicationFactory<Program>
{
    public static readonly string Database = Environment.GetEnvironmentVariable("VENDOREXTRANET_TEST_DATABASE") ?? "vendorextranet_test";

    public static string ConnectionString(string database) =>
        $"Host=127.0.0.1;Port=5432;Database={database};Username=vendorextranet;Password=vendorextranet";

    public AppFixture()
    {
        // As the program's database resolver does, before this process first uses Npgsql (which reads the switch once).
        AppContext.SetSwitch("Npgsql.EnableLegacyTimestampBehavior", true);
        using var connection = new NpgsqlConnection(ConnectionString("postgres"));
        connection.Open();
        using var command = connection.CreateCommand();
        command.CommandText = $"DROP DATABASE IF EXISTS {Database} WITH (FORCE); CREATE DATABASE {Database};";
        command.ExecuteNonQuery();
        // The host's configuration and the platform's SettingsHelper both read environment variables last.
        Environment.SetEnvironmentVariable("ConnectionStrings__DefaultConnection", ConnectionString(Database));
    }

    protected override void ConfigureWebHost(IWebHostBuilder builder)
    {
        builder.UseEnvironment("Development");
    }
}

[CollectionDefinition("App")]
public class AppCollection : ICollectionFixture<AppFixture>
{
}
