/// <summary>
/// Numbers are explicit and gapped, so casting 1 or 5 gives an unnamed value.
/// </summary>
public enum ReportField
{
    Field0 = 0,
    Field2 = 2,
    Field3 = 3,
    Field4 = 4,
    Field18 = 18,
    Field20 = 20,
    Field30 = 30,
    Field37 = 37,
    Field40 = 40,
    Field41 = 41,
    Field42 = 42,
    Field43 = 43,
    Field44 = 44,
    Field45 = 45,
    Field46 = 46,
    Field47 = 47,
    Field48 = 48,
    Field49 = 49,
    Field50 = 50,
    Field51 = 51,
    Field52 = 52,
    Field53 = 53,
    Field54 = 54,
}
