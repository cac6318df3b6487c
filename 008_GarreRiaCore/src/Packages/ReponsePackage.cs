namespace GarreRia.Core.Packages
{
    /// <summary>
    /// 响应包。
    /// </summary>
    class ReponsePackage
    {
        /// <summary>
        /// 响应的json原文。
        /// </summary>
        public string ResponseMsg { get; set; }
    }
}
