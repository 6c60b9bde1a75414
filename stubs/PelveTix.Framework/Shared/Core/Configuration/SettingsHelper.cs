// Part of the stand-in for the PelveTix platform, which is not here: reads the application's
// settings files (appsettings.json, appsettings.{env}.json) plus environment variables.
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Configuration.EnvironmentVariables;

namespace PelveTix.Shared.Core.Configuration;

public static class SettingsHelper
{
    private const string SettingsFileName = "appsettings";

    private static readonly object _lock = new object();
    private static string _moduleName;
    private static string _environmentName;
    private static string _applicationPath;
    private static IConfigurationRoot _configuration;

    public static string ModuleName => _moduleName;

    /// <summary>The environment given to Init; before Init, ASPNETCORE_ENVIRONMENT / DOTNET_ENVIRONMENT, else Production.</summary>
    public static string EnvironmentName =>
        _environmentName
        ?? Environment.GetEnvironmentVariable("ASPNETCORE_ENVIRONMENT")
        ?? Environment.GetEnvironmentVariable("DOTNET_ENVIRONMENT")
        ?? "Production";

    /// <summary>The folder given to Init; before Init, the current directory.</summary>
    public static string ApplicationPath => _applicationPath ?? Directory.GetCurrentDirectory();

    /// <summary>Remembers the module, environment and folder; the next section read builds the configuration anew.</summary>
    public static void Init(string moduleName, string environmentName, string applicationPath)
    {
        lock (_lock)
        {
            _moduleName = moduleName;
            _environmentName = environmentName;
            _applicationPath = applicationPath;
            _configuration = null;
        }
    }

    /// <summary>
    /// Adds appsettings.json and appsettings.{env}.json from the application path (both optional,
    /// not reloaded). If the builder already reads environment variables, the files go in before
    /// that source, so environment variables keep overriding the files.
    /// </summary>
    public static void AddJsonFiles(IConfigurationBuilder config)
    {
        int insertAt = IndexOfFirstEnvironmentVariablesSource(config);

        var files = new List<string> { Path.Combine(ApplicationPath, SettingsFileName + ".json") };
        if (!string.IsNullOrEmpty(EnvironmentName))
        {
            files.Add(Path.Combine(ApplicationPath, SettingsFileName + "." + EnvironmentName + ".json"));
        }

        foreach (string file in files)
        {
            if (insertAt < 0)
            {
                config.AddJsonFile(file, optional: true, reloadOnChange: false);
            }
            else
            {
                // AddJsonFile appends; move the new source to its place before the environment variables.
                config.AddJsonFile(file, optional: true, reloadOnChange: false);
                IConfigurationSource added = config.Sources[config.Sources.Count - 1];
                config.Sources.RemoveAt(config.Sources.Count - 1);
                config.Sources.Insert(insertAt, added);
                insertAt++;
            }
        }
    }

    /// <summary>A section of the configuration built from the settings files plus environment variables.</summary>
    public static IConfigurationSection GetConfigurationSection(string name)
    {
        return GetConfiguration().GetSection(name);
    }

    // Local methods
    private static IConfigurationRoot GetConfiguration()
    {
        lock (_lock)
        {
            if (_configuration == null)
            {
                var builder = new ConfigurationBuilder();
                AddJsonFiles(builder);
                builder.AddEnvironmentVariables();
                _configuration = builder.Build();
            }

            return _configuration;
        }
    }

    private static int IndexOfFirstEnvironmentVariablesSource(IConfigurationBuilder config)
    {
        for (int i = 0; i < config.Sources.Count; i++)
        {
            if (config.Sources[i] is EnvironmentVariablesConfigurationSource)
            {
                return i;
            }
        }

        return -1;
    }
}
