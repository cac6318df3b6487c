/*
 * Contract for a unit of work run with one optional parameter, returning an untyped result.
 */
namespace ObvaTo.Core.Interface
{
    internal interface ITask
    {
        object Execute(object parameter);
    }
}
