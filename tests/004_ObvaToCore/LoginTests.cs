using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using ObvaTo.Core.Communication;
using ObvaTo.Core.Communication.Data;
using ObvaTo.Core.Communication.DataParser;
using ObvaTo.Core.Model;
using ObvaTo.Core.Utility;
using RemoteServers;
using Xunit;

namespace Tests.ObvaToCore
{
    /// <summary>
    /// 004's login request and reply, as LoginTask.CheckLoginDataInfo builds, posts and parses
    /// them, against the stand-in login service on loopback (the code's own URL is a constant;
    /// HttpClient.DoPost takes the URL, so the test gives the stand-in's). LoginTask itself shows
    /// the WPF login window and is followed through the code.
    /// </summary>
    public class LoginTests : IDisposable
    {
        private readonly int _port;
        private readonly Server _server;

        public LoginTests()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            _port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            _server = new Server(_port, null, null);
            _server.Start();
        }

        public void Dispose()
        {
            _server.Stop();
        }

        [Fact]
        public void LoginRequest_PostedToLoginService_ParsesToSession()
        {
            var request = new LoginRequestInfo("user1", "secret", "2");

            var ok = new HttpClient().DoPost("http://127.0.0.1:" + _port + "/auth/uweb/login",
                Helper.SerializeToJsonString(request), out var reply);

            Assert.True(ok, reply);
            var response = (LogResponseInfo)DataParserFactory.CreateDataParser(DataParserType.DataParserTypeLogin)
                .ParseResponseString(reply);
            Assert.False(response.IsErrorResponse());
            Assert.False(string.IsNullOrEmpty(response.Data.Sid));
            Assert.Equal("user1", response.Data.Name);
        }

        [Fact]
        public void LoginRequest_SignsSortedFieldsAndEncryptsPassword()
        {
            var request = new LoginRequestInfo("user1", "secret", "2");

            // appSecret + the six pairs in ordinal order + appSecret, URL-encoded, upper-cased, MD5.
            var plain = Constants.AppSecretKey + "appId=" + request.AppId + "method=LoginSystem"
                + "timestamp=" + request.Timestamp + "userName=user1" + "userPwd=" + request.UserPwd
                + "userType=2" + Constants.AppSecretKey;
            var hash = MD5.Create().ComputeHash(Encoding.ASCII.GetBytes(WebUtility.UrlEncode(plain).ToUpper()));
            Assert.Equal(string.Concat(hash.Select(b => b.ToString("x2"))), request.Signature);
            Assert.NotEqual("secret", request.UserPwd);
            Assert.Equal("secret", Helper.GetAesDecryptPassword(request.UserPwd));
        }

        [Fact]
        public void DoPost_NoService_ReturnsFalseWithTheError()
        {
            _server.Stop();

            var ok = new HttpClient().DoPost("http://127.0.0.1:" + _port + "/auth/uweb/login", "{}", out var reply);

            Assert.False(ok);
            Assert.False(string.IsNullOrEmpty(reply));
        }
    }
}
