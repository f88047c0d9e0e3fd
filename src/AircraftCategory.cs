/// <summary>
/// Declares no members, so a variable holds only zero, its default.
/// </summary>
public enum AircraftCategory
{
}
