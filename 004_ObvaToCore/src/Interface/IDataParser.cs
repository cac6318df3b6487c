/*
 * Contract for turning a raw response string into a reply object.
 */
namespace ObvaTo.Core.Interface
{
    internal interface IDataParser
    {
        object ParseResponseString(string responseString);
    }
}
