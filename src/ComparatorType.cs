/// <summary>
/// The six comparison operators, so a comparison can be chosen as a value.
/// </summary>
public enum ComparatorType
{
    Equals,
    LessThan,
    MoreThan,
    NotEquals,
    MoreThanEquals,
    LessThanEquals
}
