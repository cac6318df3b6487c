/*
 * Selects which parser DataParserFactory builds; login is its only kind.
 */
namespace ObvaTo.Core.Model
{
    internal enum DataParserType
    {
         DataParserTypeLogin = 0,
    }
}
