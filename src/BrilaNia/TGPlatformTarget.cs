// The zero value is the one desktop target, the kind of player this build runs on.
public enum TGPlatformTarget {
	Apple_MacOSX,
	Apple_iOS,
	Android_GooglePlay,
	Android_Amazon,
	Android_BlackBerry,
	Windows_Store
}
