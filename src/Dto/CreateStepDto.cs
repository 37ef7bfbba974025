namespace Welnoro.TaskManager.Contracts.Dto;

using Welnoro.TaskManager.Contracts.Enums;

/// <summary>
/// The create workflow step Dto.
/// </summary>
/// <param name="WorkflowTemplateId">The workflow template id.</param>
/// <param name="Name">The name.</param>
/// <param name="Code">The code.</param>
/// <param name="Description">The description.</param>
/// <param name="AcceptedStep">The accepted step.</param>
/// <param name="WorkFlowStatus">The work flow status.</param>
/// <param name="CanEditWorkflowData">The can edit workflow data.</param>
/// <param name="Roles">The roles.</param>
/// <param name="StepColor">The step color.</param>
/// <param name="LinkName">The link name.</param>
/// <param name="PreviousSteps">The previous steps.</param>
/// <param name="SubWorkflowTemplates">The sub workflow templates.</param>
public record CreateStepDto(
    Guid WorkflowTemplateId,
    string Name,
    string Code,
    string Description,
    bool AcceptedStep,
    ProcessStatuses WorkFlowStatus,
    bool CanEditWorkflowData,
    IReadOnlyCollection<string> Roles,
    StepColorEnum StepColor,
    string LinkName,
    IReadOnlyCollection<Guid> PreviousSteps,
    IReadOnlyCollection<Guid> SubWorkflowTemplates);
