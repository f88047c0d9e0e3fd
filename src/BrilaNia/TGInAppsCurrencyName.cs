// One flight-hours currency under the three names its callers use.
public enum TGInAppsCurrencyName {
	NONE,
	FUEL,
	HOURS,
	FlightHours = HOURS,
	FLIGHT_HOURS = HOURS
}
