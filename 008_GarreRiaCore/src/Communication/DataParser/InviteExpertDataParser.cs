/*
 * Supplies two IDataParser implementations for expert invitations, one for the response and one
 * for the request; each turns a JSON string into its typed object through
 * Helper.DeserializeJsonString.
 */
using GarreRia.Core.Communication.Data;
using GarreRia.Core.Utility;
using GarreRia.Core.Interface;

namespace GarreRia.Core.Communication.DataParser
{
    internal class InviteExpertResponseDataParser : IDataParser
    {
        #region IDataParser Members

        public object ParseResponseString(string responseString)
        {
            return Helper.DeserializeJsonString<InviteExpertResponseInfo>(responseString);
        }

        #endregion
    }


    internal class InviteExpertRequestDataParser : IDataParser
    {
        #region IDataParser Members

        public object ParseResponseString(string responseString)
        {
            // Despite the interface method's name, this parser yields the request type.
            return Helper.DeserializeJsonString<InviteExpertRequestInfo>(responseString);
        }

        #endregion
    }
}
