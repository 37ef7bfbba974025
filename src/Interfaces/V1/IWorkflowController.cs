using Welnoro.TaskManager.Contracts.Dto;
using Microsoft.AspNetCore.Mvc;
using Refit;

namespace Welnoro.TaskManager.Contracts.Interfaces.V1;

/// <summary>
/// Контроллер работы с процессами.
/// </summary>
[Headers("Authorization: Bearer")]
public interface IWorkflowController
{
    /// <summary>
    /// Создать процесс из шаблона.
    /// </summary>
    /// <param name="createTaskDto">Параметры для создания процесса.</param>
    /// <param name="cancellationToken">Токен отмены.</param>
    /// <returns>Ответ с идентификатором процесса</returns>
    [Post("/api/1/Workflow")]
    Task<WorkflowStatusDto> CreateTask(CreateWorkflowDto createTaskDto, CancellationToken cancellationToken);
    
    /// <summary>
    /// Создать процесс из опубликованного шаблона.
    /// </summary>
    /// <param name="createActualTaskDto">Параметры для создания процесса.</param>
    /// <param name="cancellationToken">Токен отмены.</param>
    /// <returns>Ответ с идентификатором процесса</returns>
    [Post("/api/1/Workflow/Actual")]
    Task<WorkflowStatusDto> CreateActualTask(CreateActualWorkflowDto createActualTaskDto, CancellationToken cancellationToken);
    
    /// <summary>
    /// Выполнить шаг процесса.
    /// </summary>
    /// <param name="workflowId">Id Процесса.</param>
    /// <param name="workflowIssueDto">Параметры для выполнения шага.</param>
    /// <param name="cancellationToken">Токен отмены.</param>
    /// <returns>Ответ с идентификатором процесса</returns>
    [Put("/api/1/Workflow/{workflowId}/Step")]
    Task<WorkflowStatusDto> AdvanceTask(Guid workflowId, WorkflowIssueDto workflowIssueDto, CancellationToken cancellationToken);
    
    /// <summary>
    /// Обновить данные процесса.
    /// </summary>
    /// <param name="workflowId">Id Процесса.</param>
    /// <param name="updateWorkflowDto">DTO для обновления процесса.</param>
    /// <param name="cancellationToken">Токен отмены.</param>
    [Put("/api/1/Workflow/{workflowId}")]
    Task UpdateProcess(Guid workflowId, UpdateWorkflowDto updateWorkflowDto, CancellationToken cancellationToken);
    
    /// <summary>
    /// Получить процесс по Id.
    /// </summary>
    /// <param name="workflowId">Id Процесса.</param>
    /// <param name="cancellationToken">Токен отмены.</param>
    /// <returns>Ответ с сущностью процесса</returns>
    [Get("/api/1/Workflow/{workflowId}")]
    Task<WorkflowDto> GetWorkflow([FromQuery] Guid workflowId, CancellationToken cancellationToken);
    
    /// <summary>
    /// Получить доступные действия с процессом.
    /// </summary>
    /// <param name="workflowId">Id Процесса.</param>
    /// <param name="cancellationToken">Токен отмены.</param>
    /// <returns>Ответ с доступными действиями процесса</returns>
    [Get("/api/1/Workflow/AvailableSteps/{workflowId}")]
    Task<AvailableStepsDto> GetAvailableSteps([FromQuery] Guid workflowId, CancellationToken cancellationToken);
    
    /// <summary>
    /// Получить все процессы с пагинацией.
    /// </summary>
    /// <param name="pageSize">Размер страницы выдачи.</param>
    /// <param name="pageNumber">Номер страницы выдачи</param>
    /// <param name="filterKeyCurrentUser">Признак для поиска по ключу текущего пользователя</param>
    /// <returns>Данные страницы с процессами</returns>
    [Get("/api/1/Workflow")]
    Task<WorkflowListDto> GetAllTasks([Query] int? pageSize = null, [Query] int? pageNumber = null, [Query] bool? filterKeyCurrentUser= false);
}
