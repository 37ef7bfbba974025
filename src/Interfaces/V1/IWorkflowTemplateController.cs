using Welnoro.TaskManager.Contracts.Dto;
using Refit;

namespace Welnoro.TaskManager.Contracts.Interfaces.V1;

/// <summary>
/// Контроллер управления заявками.
/// </summary>
[Headers("Authorization: Bearer")]
public interface IWorkflowTemplateController
{
    /// <summary>
    /// Получение DTO шаблонов.
    /// </summary>
    /// <param name="onlyActive">Запрос выдачи только опубликованных шаблонов.</param>
    /// <param name="cancellationToken">Токен отмены.</param>
    /// <returns>DTO шаблонов.</returns>
    [Get("/api/1/WorkflowTemplate")]
    Task<IReadOnlyCollection<WorkflowTemplateLookupDto>> GetAll(bool? onlyActive, CancellationToken cancellationToken);

    /// <summary>
    /// Получение шаблона по номеру версии.
    /// </summary>
    /// <param name="workflowCode">Код шаблона.</param>
    /// <param name="workflowVersion">Версия шаблона.</param>
    /// <param name="cancellationToken">Токен отмены.</param>
    /// <returns>DTO шаблона.</returns>
    [Get("/api/1/WorkflowTemplate/{workflowCode}/{workflowVersion}")]
    Task<WorkflowTemplateDto> GetWorkflowTemplateByVersion(string workflowCode, int workflowVersion, CancellationToken cancellationToken);
     
    /// <summary>
    /// Получить опубликованный шаблон по коду.
    /// </summary>
    /// <param name="workflowCode">Код шаблона.</param>
    /// <param name="cancellationToken">Токен отмены.</param>
    /// <returns>DTO шаблона.</returns>
    [Get("/api/1/WorkflowTemplate/Actual/{workflowCode}")]
    Task<WorkflowTemplateDto> GetWorkflowTemplateActual(string workflowCode, CancellationToken cancellationToken);
    
    /// <summary>
    /// Создать шаблон.
    /// </summary>
    /// <param name="createWorkflowTemplateDto">Параметры для создания шаблона.</param>
    /// <param name="cancellationToken">Токен отмены.</param>
    /// <returns>Ответ с сущностью шаблона.</returns>
    [Post("/api/1/WorkflowTemplate")]
    Task<WorkflowTemplateDto> Create(CreateWorkflowTemplateDto createWorkflowTemplateDto, CancellationToken cancellationToken);
    
    /// <summary>
    /// Обновление шаблона.
    /// </summary>
    /// <param name="workflowCode">Код шаблона.</param>
    /// <param name="updateWorkflowTemplateDto">Данные обновления шаблона.</param>
    /// <param name="cancellationToken">Токен отмены.</param>
    /// <returns>Ответ с сущностью шаблона.</returns>
    [Put("/api/1/WorkflowTemplate/{workflowCode}")]
    Task<WorkflowTemplateDto> Update(string workflowCode, UpdateWorkflowTemplateDto updateWorkflowTemplateDto, CancellationToken cancellationToken);
}
