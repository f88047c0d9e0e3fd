/// <summary>
/// Its one member, Android_ASTC, is zero and so the default value.
/// </summary>
public enum TGAndroidTexture {
	Android_ASTC
}
