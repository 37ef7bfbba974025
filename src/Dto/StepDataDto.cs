/*
 * Immutable record describing one workflow step: identity, process status, allowed roles, display
 * color, and data for its linked and previous steps.
 */
using Welnoro.TaskManager.Contracts.Enums;

namespace Welnoro.TaskManager.Contracts.Dto;

/// <summary>
/// Sub-workflow templates are referenced by Guid only.
/// </summary>
public record StepDataDto(
    Guid Id,
    string Name,
    string Code,
    string Description,
    bool AcceptedStep,
    ProcessStatuses WorkFlowStatus,
    bool CanEditWorkflowData,
    IReadOnlyCollection<string> Roles,
    StepColorEnum StepColor,
    string LinkName,
    IReadOnlyCollection<LinkStepDataDto> LinkStepsData,
    IReadOnlyCollection<LinkStepDataDto> PreviousStepsData,
    IReadOnlyCollection<Guid> SubWorkflowTemplates
);
