/*
 * Turns the raw JSON text of a product-line response into a ProductLinesInfo object.
 */
namespace GarreRia.Core.Communication.DataParser
{
    using GarreRia.Core.Communication.Data;
    using GarreRia.Core.Interface;
    using GarreRia.Core.Utility;

    /// <summary>
    /// 产品线列表请求的响应数据解析器。
    /// </summary>
    internal class ProductLinesParser : IDataParser
    {
        /// <summary>
        /// 解析响应字符串数据。
        /// </summary>
        /// <param name="responseString">响应字符串数据。</param>
        /// <returns>解析后的对象。</returns>
        public object ParseResponseString(string responseString)
        {
            // Returned as object, so callers cast it to ProductLinesInfo to read its fields.
            return Helper.DeserializeJsonString<ProductLinesInfo>(responseString);
        }
    }
}
