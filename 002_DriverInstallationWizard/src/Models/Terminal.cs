/*
 * An empty class with no members, fields or behavior yet.
 */
namespace DriverInstallationWizard.Models
{
    class Terminal
    {
        #region 属性


        #endregion
    }
}
