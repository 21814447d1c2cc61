/// <summary>
/// Specifies the direction of movement that will be applied to the UI tween animations.
/// </summary>
public enum TweenDirection
{
    /// <summary>
    /// Values are powers of two, so directions can be combined bitwise.
    /// </summary>
    None = 0,

    Left = 1,

    Right = 2,

    Up = 4,

    Down = 8
}
