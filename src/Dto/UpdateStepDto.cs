/*
 * Carries one workflow step's editable settings, status, color, roles and links to other steps and
 * templates as an immutable positional record.
 */
using System;
using System.Collections.Generic;
using Welnoro.TaskManager.Contracts.Enums;

namespace Welnoro.TaskManager.Contracts.Dto
{
    /// <summary>
    /// Record equality compares the collection members with their own Equals, not element by
    /// element.
    /// </summary>
    public record UpdateStepDto(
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
}
