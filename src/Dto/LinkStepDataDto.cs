/*
 * Immutable record describing a linked step by identity, name, code and colour, with an optional
 * link name and role list.
 */
using Welnoro.TaskManager.Contracts.Enums;

namespace Welnoro.TaskManager.Contracts.Dto;

public record LinkStepDataDto(
    Guid Id,
    string Name,
    string Code,
    StepColorEnum StepColor,
    string? LinkName,
    IReadOnlyCollection<string> Roles);
