// Part of the stand-in for the PelveTix platform, which is not here: the GDPR job that, once the
// host has started and then daily, has every IAnonymizingService of the container's GdprAssemblies
// anonymize its items older than "PlatformStandIn:AnonymizeAfterDays" days (default 30).
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using PelveTix.Shared.Core.Services;
using PelveTix.Shared.Server.Configuration;

namespace PelveTix.Base.Server.Services;

public class GdprAnonymizingService : BackgroundService
{
    public const string AnonymizeAfterDaysKey = "PlatformStandIn:AnonymizeAfterDays";
    public const int DefaultAnonymizeAfterDays = 30;

    private readonly ConfigurationItemsContainer _container;
    private readonly IServiceScopeFactory _scopeFactory;
    private readonly IHostApplicationLifetime _lifetime;
    private readonly IConfiguration _configuration;
    private readonly ILogger<GdprAnonymizingService> _logger;

    public GdprAnonymizingService(ConfigurationItemsContainer container, IServiceScopeFactory scopeFactory, IHostApplicationLifetime lifetime,
        IConfiguration configuration, ILogger<GdprAnonymizingService> logger)
    {
        _container = container;
        _scopeFactory = scopeFactory;
        _lifetime = lifetime;
        _configuration = configuration;
        _logger = logger;
    }

    protected override async Task ExecuteAsync(CancellationToken stoppingToken)
    {
        try
        {
            // The first run waits until the host has started (the databases are updated by then).
            var started = new TaskCompletionSource();
            using (_lifetime.ApplicationStarted.Register(() => started.TrySetResult()))
            using (stoppingToken.Register(() => started.TrySetCanceled()))
            {
                await started.Task;
            }

            while (!stoppingToken.IsCancellationRequested)
            {
                await AnonymizeAsync(stoppingToken);
                await Task.Delay(TimeSpan.FromDays(1), stoppingToken);
            }
        }
        catch (OperationCanceledException)
        {
            // The host is stopping.
        }
    }

    /// <summary>One run over every anonymizing service; a failing one is logged and the others still run.</summary>
    public async Task AnonymizeAsync(CancellationToken cancellationToken)
    {
        int days = _configuration.GetValue(AnonymizeAfterDaysKey, DefaultAnonymizeAfterDays);
        IEnumerable<Type> types = _container.GdprAssemblies.Distinct()
            .SelectMany(x => x.GetTypes())
            .Where(x => x.IsClass && !x.IsAbstract && typeof(IAnonymizingService).IsAssignableFrom(x));

        foreach (Type type in types)
        {
            cancellationToken.ThrowIfCancellationRequested();
            try
            {
                using IServiceScope scope = _scopeFactory.CreateScope();
                var service = (IAnonymizingService)ActivatorUtilities.GetServiceOrCreateInstance(scope.ServiceProvider, type);
                await service.AnonymizeItemsAsync(days, cancellationToken);
                _logger.LogInformation("GDPR: {Service} anonymized items older than {Days} days", type.Name, days);
            }
            catch (Exception ex)
            {
                if (cancellationToken.IsCancellationRequested)
                {
                    return;
                }

                _logger.LogError(ex, "GDPR: {Service} failed to anonymize", type.Name);
            }
        }
    }
}
