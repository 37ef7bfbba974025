/*
 * Holds a template's editable text fields as an immutable positional record.
 */
namespace Welnoro.TaskManager.Contracts.Dto
{
    public record UpdateWorkflowTemplateDto(
        string Name,
        string Code,
        string Module,
        string Description);
}
