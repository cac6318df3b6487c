/*
 * Selects which task TaskFactory builds; login is its only kind.
 */
namespace ObvaTo.Core.Model
{
    internal enum TaskType
    {
        TaskTypeLogin = 0,
    }
}
