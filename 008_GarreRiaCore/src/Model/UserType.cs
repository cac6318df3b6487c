/*
 * Numbered user kinds: platform users and AD-domain users.
 */
namespace GarreRia.Core.Model
{
    /// <summary>
    /// 用户类型。
    /// </summary>
    public enum UserType
    {
        UserTypePlatform = 0,
        UserTypeADDomain = 1
    }
}
