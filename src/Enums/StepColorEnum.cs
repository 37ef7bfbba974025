/*
 * Step colours, numbered implicitly from 0, so Blue is the default value.
 */
namespace Welnoro.TaskManager.Contracts.Enums;

public enum StepColorEnum
{
    Blue,
    Green,
    Red,
    Yellow,
    Brown,    
    Purple,   
    Gray,     
    Lime     
}
