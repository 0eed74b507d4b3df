/// <summary>
/// Distinguishes two drone kinds, named Left and Right.
/// </summary>
public enum DroneType {
    Left,
    Right,
}
