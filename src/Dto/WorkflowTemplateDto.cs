/*
 * Immutable record for a versioned workflow template with optional step data.
 */
using System;
using System.Collections.Generic;

namespace Welnoro.TaskManager.Contracts.Dto;

/// <summary>
/// Strings and StepsData may be null, while Id, Version, Active and CreationDate are value types.
/// </summary>
public record WorkflowTemplateDto(
    Guid     Id,
    int      Version,
    bool     Active,
    string?   Name,
    string?   Code,
    string?   Module,
    string?   Description,
    string?   Author,
    DateTime CreationDate,
    IReadOnlyCollection<StepDataDto>? StepsData);
