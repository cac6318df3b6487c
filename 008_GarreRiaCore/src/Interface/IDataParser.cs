namespace GarreRia.Core.Interface
{
    /// <summary>
    /// 响应数据解析器。
    /// </summary>
    internal interface IDataParser
    {
        /// <summary>
        /// 解析响应字符串数据。
        /// </summary>
        /// <param name="responseString">响应字符串数据。</param>
        /// <returns>解析后的对象。</returns>
        object ParseResponseString(string responseString);
    }
}
