/*
 * Immutable record linking a task, step and author by Guid with an insertion timestamp.
 */
using System;

namespace Welnoro.TaskManager.Contracts.Dto;

public record WorkflowStepDto(Guid Id, Guid TaskId, Guid StepId, Guid AuthorId, DateTime InsertionDate);
