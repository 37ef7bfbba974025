/*
 * Immutable positional record holding a workflow template's identifier, version, active flag,
 * descriptive fields, author and creation time.
 */
using System;

namespace Welnoro.TaskManager.Contracts.Dto
;

public record WorkflowTemplateLookupDto(
    Guid Id, 
    int Version, 
    bool Active, 
    string Name, 
    string Code, 
    string Module, 
    string Description,
    string Author, 
    DateTime CreationDate
);
