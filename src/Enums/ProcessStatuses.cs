/*
 * Lists the statuses a process can hold, each with a Russian display label in its Description
 * attribute.
 */
using System.ComponentModel;

namespace Welnoro.TaskManager.Contracts.Enums;

public enum ProcessStatuses
{
    /// <summary>
    /// Numbering starts at 1, so an unset value of 0 matches no status.
    /// </summary>
    [Description("Черновик")]
    Draft = 1,

    [Description("Ожидает согласования")]
    ExpectedApprovals = 2,

    [Description("На согласовании эксперта")]
    ExpertApprovals = 3,

    [Description("На доработке")]
    ForRedoing = 4,

    [Description("Согласовано")]
    Approved = 5,

    [Description("Отклонено")]
    Declined = 6,
}
