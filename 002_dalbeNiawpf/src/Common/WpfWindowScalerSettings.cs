/*
 * Holds optional integer settings keyed by screen heights (768, 900, 1080, 1200, 1440, 2304, and a
 * bucket below 768) and by screen widths (1366, 1600, 1920, 2560, 4096, and a bucket below 1366).
 * Every property is a nullable int, so a setting that is never assigned stays null rather than
 * zero.
 */
using dalbeNia.wpf.IxneZo.Common.ValidationAttributes;
using System.ComponentModel.DataAnnotations;

namespace dalbeNia.wpf.Common;

public class WpfWindowScalerSettings
{
    #region Properties

    public int? Height1080 { get; set; }

    public int? Height1200 { get; set; }

    public int? Height1440 { get; set; }

    public int? Height2304 { get; set; }

    public int? Height768 { get; set; }

    public int? Height900 { get; set; }

    public int? HeightLessThan768 { get; set; }

    public int? Width1366 { get; set; }

    public int? Width1600 { get; set; }

    public int? Width1920 { get; set; }

    public int? Width2560 { get; set; }

    public int? Width4096 { get; set; }

    public int? WidthLessThan1366 { get; set; }

    #endregion
}
