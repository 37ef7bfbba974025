/*
 * Immutable record pairing an identifier with a ProcessStatuses value, step name and template
 * version.
 */
using System;
using Welnoro.TaskManager.Contracts.Enums;

namespace Welnoro.TaskManager.Contracts.Dto;

public record WorkflowStatusDto(Guid Id, ProcessStatuses WorkFlowStatus, string StepName, int TemplateVersion);
