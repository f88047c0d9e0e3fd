/// <summary>
/// The kinds of points on the GPS map, coded as the fix data codes them: the six navaid kinds, then the
/// hard- and non-hard-surface airports (6 and 7), then airways.
/// </summary>
public enum FixTypes
{
    Fix,
    NDB,
    TACAN,
    VOR,
    VORTAC,
    VOR_DME,
    AirportHard = 6,
    AirportNonHard = 7,
    Airway
}
