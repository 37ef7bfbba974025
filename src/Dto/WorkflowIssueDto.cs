using System;
using System.Collections.Generic;

namespace Welnoro.TaskManager.Contracts.Dto;

/// <summary>
/// Информация о проблеме при создании task-а 
/// </summary>
/// <param name="StepName">Название шага</param>
/// <param name="UserGuid">Guid пользователя</param>
/// <param name="StepExecutors">Список исполнителей</param>
public record WorkflowIssueDto(string StepName, Guid UserGuid, IReadOnlyCollection<StepExecutorDto> StepExecutors);
