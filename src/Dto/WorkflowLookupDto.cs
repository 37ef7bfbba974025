/*
 * Immutable positional record grouping a workflow's identifiers, descriptive strings and optional
 * process data.
 */
using System;
using System.Collections.Generic;

namespace Welnoro.TaskManager.Contracts.Dto;

/// <summary>
/// ProcessData may be null, which is distinct from an empty collection.
/// </summary>
public record WorkflowLookupDto(
    Guid Id,
    string ServiceName,
    string WorkflowDescription,
    string WorkflowTemplateName,
    Guid OrganisationManagerGuid,
    DateTime CreateDate,
    Guid Author,
    string StepName,
    Guid ServiceWorkflowGuid,
    string ServiceUrl,
    IReadOnlyCollection<ProcessDataDto>? ProcessData);
