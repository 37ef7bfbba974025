/*
 * Defines an immutable record that carries one workflow's identity, template details, status,
 * author and blocking flag, together with its current step and related executor, process-data,
 * subtask and executed-step collections.
 */
using System;
using System.Collections.Generic;
using Welnoro.TaskManager.Contracts.Enums;

namespace Welnoro.TaskManager.Contracts.Dto;

/// <summary>
/// Step and the four collections are nullable, so readers must check them for null before use.
/// </summary>
public record WorkflowDto(Guid Id,
    string ServiceName,
    string WorkflowDescription,
    string WorkflowTemplateName,
    string WorkflowTemplateCode,
    int WorkflowTemplateVersion,
    Guid OrganisationManagerGuid,
    DateTime CreateDate,
    Guid Author,
    Guid ServiceWorkflowGuid,
    string ServiceUrl,
    ProcessStatuses WorkFlowStatus,
    StepDataDto? Step,
    bool IsBlocked,
    IReadOnlyCollection<StepExecutorDto>? StepExecutors,
    IReadOnlyCollection<ProcessDataDto>? ProcessData,
    IReadOnlyCollection<WorkflowLookupDto>? SubTasks,
    IReadOnlyCollection<WorkflowStepDto>? ExecutedSteps);
