/*
 * Immutable record pairing a user with a step, an action description and its execution time.
 */
namespace Welnoro.TaskManager.Contracts.Dto;

public record StepExecutorDto(
    Guid UserId,
    string UserName,
    Guid StepId,
    string StepName,
    bool Requiered,
    string ActionDescription,
    DateTime ExecutionTime
);
