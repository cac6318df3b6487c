/*
 * Holds one outstanding request together with its response callback and timeout timer.
 * PackageManage keeps these groups in a list, matches replies against the request's Id, and raises
 * the callback once: true when a reply arrives, false when the request times out.
 */
using GarreRia.Core.Communication.Data;
using GarreRia.Core.Utility;

namespace GarreRia.Core.Packages
{
    /// <summary>
    /// 请求包。
    /// </summary>
    class RequestPackage
    {
        /// <summary>
        /// 发出的请求；其Id用于匹配响应。
        /// </summary>
        public WSBasicInfo Pack { get; set; }
    }

    /// <summary>
    /// 一个等待响应的请求：请求包、响应回调与超时计时。
    /// </summary>
    class PackageGroup
    {
        public event OnResponseWork OnResponse;

        public PackageGroup()
        {
            RequestPack = new RequestPackage();
            TimeOut = new CalcTimeOut();
        }

        public RequestPackage RequestPack { get; private set; }

        public CalcTimeOut TimeOut { get; private set; }

        /// <summary>
        /// 触发响应回调。
        /// </summary>
        public void RaiseResponse(bool bResp, ReponsePackage respPack)
        {
            // With no handler attached, nothing happens.
            OnResponse?.Invoke(bResp, respPack);
        }
    }
}
