/// <summary>
/// Two kinds: Position is zero and the default, and Rotation is one.
/// </summary>
public enum MovementType
{
    Position,
    Rotation
}
