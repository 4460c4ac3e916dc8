/// <summary>
/// Names five products with values 0 to 4, so the trailing NUM_OF equals the count, 5.
/// </summary>
public enum ProductId
{
    VIP,
    NO_ADS,
    X8,
    X4,
    X2,

    NUM_OF
}
