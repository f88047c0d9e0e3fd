public enum AircraftCategory
{
}
