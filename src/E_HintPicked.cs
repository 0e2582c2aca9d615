/// <summary>
/// An empty struct; only its type distinguishes it from others.
/// </summary>
public struct E_HintPicked
{
}
