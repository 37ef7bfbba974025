/*
 * Bundles a read-only collection of workflow template DTOs with its paginator information.
 */
using System.Collections.Generic;
using Welnoro.Common.Contracts;

namespace Welnoro.TaskManager.Contracts.Dto
;

public record WorkflowTemplatesListDto(IReadOnlyCollection<WorkflowTemplateDto> WorkflowTemplates, PaginatorInfoDto PaginatorInfo);
