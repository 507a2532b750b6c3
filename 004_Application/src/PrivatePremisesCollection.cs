using System.Collections.Generic;

/// <summary>
/// Groups private premises to create, to update, their current records and the information about existing ones.
/// </summary>
public class PrivatePremisesCollection
{
    public PrivatePremisesCollection(
        IEnumerable<CreatePrivatePremiseInformation> premises,
        IEnumerable<PrivatePremiseUpdate> occupants,
        IEnumerable<PremiseSnapshot> inspections,
        IEnumerable<ExistingPrivatePremisesInformation> premiseInformations)
    {
        // Sequences are stored as passed, without copying or null checks, so a lazy query runs
        // again each time a property is enumerated.
        Premises = premises;
        Occupants = occupants;
        Inspections = inspections;
        PremiseInformations = premiseInformations;
    }

    public IEnumerable<CreatePrivatePremiseInformation> Premises { get; }

    /// <summary>
    /// Holds the premise updates.
    /// </summary>
    public IEnumerable<PrivatePremiseUpdate> Occupants { get; }

    /// <summary>
    /// Holds the current premise snapshots.
    /// </summary>
    public IEnumerable<PremiseSnapshot> Inspections { get; }

    public IEnumerable<ExistingPrivatePremisesInformation> PremiseInformations { get; }
}
