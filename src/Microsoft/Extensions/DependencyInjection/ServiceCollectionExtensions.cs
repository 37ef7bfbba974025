namespace Microsoft.Extensions.DependencyInjection;

using System.Text.Json.Serialization;
using Welnoro.TaskManager.Contracts.Interfaces.V1;
using Welnoro.Common.Refit;
using Microsoft.Extensions.Options;

/// <summary>
/// Registers the task manager clients.
/// </summary>
public static class ServiceCollectionExtensions
{
    /// <summary>
    /// Adds the taskmanager service.
    /// </summary>
    /// <param name="services">The services.</param>
    /// <param name="uri">The URI.</param>
    /// <param name="jsonConverters">The json converters.</param>
    /// <returns>A IServiceCollection.</returns>
#pragma warning disable CA1054
    public static IServiceCollection AddTaskmanagerService(
        this IServiceCollection services,
        string uri,
        IReadOnlyCollection<JsonConverter> jsonConverters)
#pragma warning restore CA1054
    {
        // Configuring the http client config options
        services.Configure<PathHolder>(holder => { holder.Uri = uri; });

        // All three clients read the base address from the same PathHolder options, so they always
        // share one URI and the same JSON converters.
        services.BuildExternalCalls()
            .With(jsonConverters)
            .Using<PathHolder>(holder => holder.Uri)
            .To<IWorkflowController>()
            .Build();
        services.BuildExternalCalls()
            .With(jsonConverters)
            .Using<PathHolder>(holder => holder.Uri)
            .To<IWorkflowTemplateController>()
            .Build();
        services.BuildExternalCalls()
            .With(jsonConverters)
            .Using<PathHolder>(holder => holder.Uri)
            .To<IStepController>()
            .Build();
        return services;
    }

    /// <summary>
    /// Internal, so callers can set the address only through AddTaskmanagerService.
    /// </summary>
    internal class PathHolder
    {
        /// <summary>
        /// Initialised so Uri is never null; the Configure call above overwrites it with the given
        /// uri.
        /// </summary>
        public string Uri { get; set; } = string.Empty;
    }
}
