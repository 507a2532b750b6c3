/*
 * An attribute that never fails validation: IsValid accepts every value, null included.
 */
using System.ComponentModel.DataAnnotations;

namespace dalbeNia.wpf.IxneZo.Common.ValidationAttributes
{
    public class TrackForChangesAttribute : ValidationAttribute
    {
        public override bool IsValid(object? value)
        {
            return true;
        }
    }
}
