/*
 * Immutable name and value pair, where IsReference marks whether Value is a reference.
 */
namespace Welnoro.TaskManager.Contracts.Dto;

public record ProcessDataDto(string Name, string Value, bool IsReference);
