/*
 * Bundles a workflow update: user and manager Guids, a description and process data entries.
 */
using System;
using System.Collections.Generic;

namespace Welnoro.TaskManager.Contracts.Dto;

public record UpdateWorkflowDto(
    Guid UserGuid,
    string WorkflowDescription,
    Guid OrganisationManagerGuid,
    IReadOnlyCollection<ProcessDataDto> ProcessData);
