/*
 * Maps a parser kind to a new IDataParser; only the login kind has one.
 */
using ObvaTo.Core.Interface;
using ObvaTo.Core.Model;

namespace ObvaTo.Core.Communication.DataParser
{
    internal static class DataParserFactory
    {
        public static IDataParser CreateDataParser(DataParserType parserType)
        {
            IDataParser result = null;
            switch (parserType)
            {
                case DataParserType.DataParserTypeLogin:
                    result = new LoginDataParser();
                    break;
                // Any other value returns null, so callers must check before use.
                default:
                    break;
            }

            return result;
        }
    }
}
