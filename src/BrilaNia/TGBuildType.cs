/// <summary>
/// Seven build kinds numbered 0 to 6 in order, with Free zero and default.
/// </summary>
public enum TGBuildType {
	Free,
	Paid,
	Premium,
	OUT_OF_HOURS,
	APP_STORE,
	PlayStore,
	LIGHT
}
