using Welnoro.Common.Contracts;
using System.Collections.Generic;

namespace Welnoro.TaskManager.Contracts.Dto;

/// <summary>
/// Список задач
/// </summary>
/// <param name="Workflows">Список задач</param>
/// <param name="PaginatorInfo">Информация о пагинации</param>
public record WorkflowListDto(IReadOnlyCollection<WorkflowLookupDto> Workflows, PaginatorInfoDto PaginatorInfo);
