namespace GarreRia.Core.Model
{
    /// <summary>
    /// 登录信息。
    /// </summary>
    internal class LoginDataInfo
    {
        public LoginDataInfo() 
        {
            // Strings start empty rather than null, so callers can read any field before login
            // fills it in; the role defaults to expert and the type to platform.
            UserId = string.Empty;
            Password = string.Empty;
            UserType = UserType.UserTypePlatform;
            SID = string.Empty;
            UserName = string.Empty;
            UserRole = "expert";
        }

        /// <summary>
        /// 平台账号。
        /// </summary>
        public string UserId { get; set; }

        /// <summary>
        /// 密码。
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// 用户类型（OA: 0，平台：1）。
        /// </summary>
        public UserType UserType { get; set; }

        /// <summary>
        /// 调试系统的系统id。
        /// </summary>
        public string SID { get; set; }

        /// <summary>
        /// 用户名称。
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// 用户角色(expert/onSitePersonnel)。
        /// </summary>
        public string UserRole { get; set; }
    }
}
