namespace Welnoro.TaskManager.Contracts.Dto;

/// <summary>
/// Represent possible steps
/// </summary>
/// <param name="Step">The step name.</param>
/// <param name="AvailableSteps">The list of next available steps.</param>
public record AvailableStepsDto(string? Step, IReadOnlyCollection<StepExecutorDto> AvailableSteps);
