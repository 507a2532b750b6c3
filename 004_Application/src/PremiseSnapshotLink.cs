/// <summary>
/// A link between two premises as the premise wizards hand it on: the source premise hangs under
/// the target premise. Written for the first commit's callers (PremiseMapping, PremisesSyncer,
/// PremiseSyncBuilder), which use it but did not declare it.
/// </summary>
public class PremiseSnapshotLink
{
    public Guid Id { get; set; }

    public PremiseSnapshot SourcePremise { get; set; } = null!;

    public PremiseSnapshot TargetPremise { get; set; } = null!;
}
