// Stand-in for the maker's Welnoro.Common packages, which no registry serves.
namespace Welnoro.Common.Refit;

using System.Text.Json;
using System.Text.Json.Serialization;
using global::Refit;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;

/// <summary>
/// Starts the registration of a Refit client.
/// </summary>
public static class ServiceCollectionExtensions
{
    /// <summary>
    /// Begins a client registration on the services.
    /// </summary>
    /// <param name="services">The services.</param>
    /// <returns>An ExternalCallsBuilder.</returns>
    public static ExternalCallsBuilder BuildExternalCalls(this IServiceCollection services) => new(services);
}

/// <summary>
/// Collects the JSON converters, the base address and the client type, then registers the client.
/// </summary>
public class ExternalCallsBuilder(IServiceCollection services)
{
    private IReadOnlyCollection<JsonConverter> jsonConverters = [];
    private Func<IServiceProvider, string> baseAddress = _ => string.Empty;
    private Type? clientType;

    /// <summary>
    /// Sets the JSON converters added to the web defaults.
    /// </summary>
    public ExternalCallsBuilder With(IReadOnlyCollection<JsonConverter> converters)
    {
        jsonConverters = converters;
        return this;
    }

    /// <summary>
    /// Reads the base address from IOptions of TOptions when the client is made.
    /// </summary>
    public ExternalCallsBuilder Using<TOptions>(Func<TOptions, string> address)
        where TOptions : class
    {
        baseAddress = provider => address(provider.GetRequiredService<IOptions<TOptions>>().Value);
        return this;
    }

    /// <summary>
    /// Sets the Refit interface to register.
    /// </summary>
    public ExternalCallsBuilder To<TClient>()
        where TClient : class
    {
        clientType = typeof(TClient);
        return this;
    }

    /// <summary>
    /// Registers the client with HttpClientFactory.
    /// </summary>
    /// <returns>The http client builder.</returns>
    public IHttpClientBuilder Build()
    {
        var options = new JsonSerializerOptions(JsonSerializerDefaults.Web);
        foreach (var converter in jsonConverters)
        {
            options.Converters.Add(converter);
        }

        return services
            .AddRefitClient(clientType!, _ => new RefitSettings(new SystemTextJsonContentSerializer(options)))
            .ConfigureHttpClient((provider, client) => client.BaseAddress = new Uri(baseAddress(provider)));
    }
}
