/*
 * Fixed values used for password key derivation, request signing and the login endpoint address.
 */
namespace ObvaTo.Core.Model
{
    internal static class Constants
    {
       public const string PasswordKey = "<PASSWORD_KEY>";

        public const string AppId = "<APP_ID>";

        public const string AppSecretKey = "appSecret=<APP_SECRET>";

        public const string HttpUrl = "http://cdp.vendor.example:8001/auth/uweb/login";
    }
}
