using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace JsonFilePersister.Utility
{
    static class Helper
    {
        public static string SerializeToJsonString(object obj)
        {
            // for the address mapping , we need to set the first char to be Lower case
            var resolver = new CamelCasePropertyNamesContractResolver();
            // Formatting.None keeps the output on a single line with no indentation. Explicit
            // JsonProperty names override the camel-case resolver.
            return JsonConvert.SerializeObject(obj, Formatting.None, new JsonSerializerSettings { ContractResolver = resolver });
        }

        /// <summary>
        /// Returns object, so callers must cast the result back to TTargetObject.
        /// </summary>
        public static object DeserializeJsonString<TTargetObject>(string jsonString)
        {
            var resolver = new CamelCasePropertyNamesContractResolver();
            return JsonConvert.DeserializeObject<TTargetObject>(jsonString, new JsonSerializerSettings { ContractResolver = resolver});
        }
    }
}
