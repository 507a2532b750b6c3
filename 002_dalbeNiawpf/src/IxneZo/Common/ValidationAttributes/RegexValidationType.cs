/*
 * Six kinds of regex validation; Default is zero and therefore the default value.
 */
namespace dalbeNia.wpf.IxneZo.Common.ValidationAttributes;

public enum RegexValidationType
{
    Default,
    Email,
    TimeZoneId,
    PublicKey,
    LogicalLockTimeStamp,
    Password,
}
