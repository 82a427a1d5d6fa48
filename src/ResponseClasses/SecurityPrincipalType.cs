/*
 * Principal kinds with fixed numeric values that the members keep when converted.
 */
namespace Miletra.ResponseClasses
{
    public enum SecurityPrincipalType
    {
        User = 18,
        Group = 31
    }
}
