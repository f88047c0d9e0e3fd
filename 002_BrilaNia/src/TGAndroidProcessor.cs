public enum TGAndroidProcessor {
}
