/*
 * Immutable record naming a workflow template by name, code and module, with an optional
 * description.
 */
namespace Welnoro.TaskManager.Contracts.Dto;

public record CreateWorkflowTemplateDto(string Name, string Code, string Module, string? Description);
