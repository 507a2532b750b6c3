/// <summary>
/// Repeats InvoiceField's numbers up to 56, then runs without gaps to 61; other numbers name no
/// member.
/// </summary>
public enum ColumnKind
{
    Column0 = 0,
    Column2 = 2,
    Column3 = 3,
    Column4 = 4,
    Column18 = 18,
    Column20 = 20,
    Column30 = 30,
    Column37 = 37,
    Column40 = 40,
    Column41 = 41,
    Column42 = 42,
    Column43 = 43,
    Column44 = 44,
    Column45 = 45,
    Column46 = 46,
    Column47 = 47,
    Column48 = 48,
    Column49 = 49,
    Column50 = 50,
    Column51 = 51,
    Column52 = 52,
    Column53 = 53,
    Column54 = 54,
    Column55 = 55,
    Column56 = 56,
    Column57 = 57,
    Column58 = 58,
    Column59 = 59,
    Column60 = 60,
    Column61 = 61
}
