// Stand-in for the Time of Day sky asset: the mode enums TOD_FogType, TOD_AmbientType and TOD_ReflectionType.

/// <summary>How the sky colours the fog.</summary>
public enum TOD_FogType
{
	None,
	Color
}

/// <summary>How the sky sets the ambient light.</summary>
public enum TOD_AmbientType
{
	None,
	Color
}

/// <summary>How the sky drives reflection probes.</summary>
public enum TOD_ReflectionType
{
	None
}
