/*
 * Immutable record of the data for creating a workflow; record equality compares ProcessData and
 * StepExecutors with their own Equals, which is by reference for lists and arrays.
 */
namespace Welnoro.TaskManager.Contracts.Dto;

public record CreateWorkflowDto(
    string ServiceName,
    string WorkflowDescription,
    string WorkflowTemplateName,
    int Version,
    Guid OrganisationManagerGuid,
    DateTime CreateDate,
    Guid Author,
    string StepName,
    Guid ServiceWorkflowGuid,
    string ServiceUrl,
    IReadOnlyCollection<ProcessDataDto> ProcessData,
    IReadOnlyCollection<StepExecutorDto> StepExecutors);
