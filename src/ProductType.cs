/// <summary>
/// Product categories numbered 0 to 2: chips, Bcoin and props.
/// </summary>
public enum ProductType
{
    Chips = 0,
    Bcoin = 1,
    Props = 2
}
