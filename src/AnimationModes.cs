/// <summary>
/// Two modes: Horizontal is zero and the default, and Vertical is one.
/// </summary>
public enum AnimationModes
{
    Horizontal,
    Vertical
}
