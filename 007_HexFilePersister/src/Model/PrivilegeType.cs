/*
 * Three privilege levels numbered 0 to 2, Normal through Development.
 */
namespace HexFilePersister.Model
{
    public enum PrivilegeType
    {
        Normal=0,
        Maintenance=1,
        Development=2
    }
}
