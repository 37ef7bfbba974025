namespace Welnoro.TaskManager.Contracts.Dto;

/// <summary>
/// A create actual workflow dto.
/// </summary>
/// <param name="ServiceName">The service name.</param>
/// <param name="WorkflowDescription">The workflow description.</param>
/// <param name="WorkflowTemplateName">The workflow template name.</param>
/// <param name="OrganisationManagerGuid">The organisation manager guid.</param>
/// <param name="CreateDate">The create date.</param>
/// <param name="Author">The author.</param>
/// <param name="ServiceWorkflowGuid">The service workflow guid.</param>
/// <param name="ServiceUrl">The service url.</param>
/// <param name="ProcessData">Information about process.</param>
/// <param name="StepExecutors">Information about step executor.</param>
public record CreateActualWorkflowDto(
    string ServiceName,
    string WorkflowDescription,
    string WorkflowTemplateName,
    Guid OrganisationManagerGuid,
    DateTime CreateDate, 
    Guid Author,
    Guid ServiceWorkflowGuid,
    string ServiceUrl,
    IReadOnlyCollection<ProcessDataDto> ProcessData,
    IReadOnlyCollection<StepExecutorDto> StepExecutors);
