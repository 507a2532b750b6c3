/*
 * Carries an optional start and end DateTime plus a time zone identifier string. Either date may
 * be null.
 */
using System;

namespace JaldaTra.Domain.Roles.Update;
public class UpdateRoleValidityPeriodDto
{
    public DateTime? ValidFrom { get; set; }
    public DateTime? ValidTo { get; set; }
    public string TimeZoneId { get; set; }
}
