/// <summary>
/// Specifies the direction of rotation that will be applied to the UI tween animations.
/// </summary>
public enum TweenRotationDirection
{
    /// <summary>
    /// Specifies that rotation should be in the clockwise direction.
    /// </summary>
    Clockwise,

    /// <summary>
    /// Specifies that rotation should be in the counter clockwise direction.
    /// </summary>
    CounterClockwise
}
