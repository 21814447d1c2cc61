/// <summary>
/// Int-backed button role, where NotDefined is zero and so the default value.
/// </summary>
public enum ButtonTypes : int
{
    NotDefined,

    Previous,

    Next
}
