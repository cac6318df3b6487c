namespace GarreRia.Core.Packages
{
    /// <summary>
    /// 请求的响应回调；bResp为false表示超时，此时respPack为null。
    /// </summary>
    delegate void OnResponseWork(bool bResp, ReponsePackage respPack);

    /// <summary>
    /// websocket错误。
    /// </summary>
    delegate void OnErrorEventHandler(string errorMessage);

    /// <summary>
    /// websocket收到的消息原文。
    /// </summary>
    delegate void OnMessageEventHandler(string message);
}
