/*
 * Holds rows with a separate total. Total comes from the JSON as given and is not checked against
 * Rows.Length.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace JsonFilePersister.Model
{
    [DataContract]
    public class VariableInfoList
    {
        [DataMember]
        [JsonProperty("total")]
        public int Total { get; set; }

        [DataMember]
        [JsonProperty("rows")]
        public VariableInfo[] Rows { get; set; }
    }
}
