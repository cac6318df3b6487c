/*
 * Tells a platform account from a domain account, with the numeric values fixed at 0 and 1.
 */
namespace ObvaTo.Core.Model
{
    public  enum UserType
    {
        UserTypePlatform = 0,
        UserTypeADDomain = 1
    }
}
