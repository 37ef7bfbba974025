using Welnoro.TaskManager.Contracts.Dto;
using Refit;

namespace Welnoro.TaskManager.Contracts.Interfaces.V1;

/// <summary>
/// Only the scheme is declared here. Refit's authorization header value getter or a message handler
/// must supply the token, or requests go out without credentials.
/// </summary>
[Headers("Authorization: Bearer")]
public interface IStepController
{
    /// <summary>
    /// Получить шаг по идентификатору
    /// </summary>
    /// <param name="stepId">Стандартный идентификатор</param>
    /// <returns>Step</returns>
    [Get("/api/1/Step/ByID/{stepId}")]
    public Task<StepDataDto> GetByID(Guid stepId, CancellationToken cancellationToken);

    /// <summary>
    /// Получить шаги по идентификатору шаблона
    /// </summary>
    /// <param name="workflowTemplateId">Стандартный идентификатор шаблона</param>
    /// <returns>Коллекция шагов</returns>
    [Get("/api/1/Step/{workflowTemplateId}")]
    public Task<IReadOnlyCollection<StepDataDto>> Get(Guid workflowTemplateId, CancellationToken cancellationToken);

    /// <summary>
    /// Добавить Степ
    /// </summary>
    /// <param name="createStepDto">Входяшие данные</param>
    /// <returns>Instance</returns>
    [Post("/api/1/Step")]
    public Task<StepDataDto> Create(CreateStepDto createStepDto, CancellationToken cancellationToken);

    /// <summary>
    /// Изменить Step
    /// </summary>
    /// <param name="stepId">Стандартный идентификатор</param>
    /// <param name="updateStepDto">Входящие параметры</param>
    /// <returns>Instance</returns>
    [Put("/api/1/Step/{stepId}")]
    public Task<StepDataDto> Update(Guid stepId, UpdateStepDto updateStepDto, CancellationToken cancellationToken);

    /// <summary>
    /// Удалить Step
    /// </summary>
    /// <param name="stepId">Стандартный идентификатор</param>
    [Delete("/api/1/Step/{stepId}")]
    public Task Delete(Guid stepId, CancellationToken cancellationToken);
}
