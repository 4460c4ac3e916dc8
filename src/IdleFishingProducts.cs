using Core.Utils;
using Evrario.Market;

/// <summary>
/// The game's own product ids: each is the product's code, its store SKU.
/// </summary>
public static class IdleFishingProducts
{
    private const string MULTIPLIER_X2 = "x2";
    private const string MULTIPLIER_X4 = "x4";
    private const string MULTIPLIER_X8 = "x8";
    private const string PIGGY_BANK = "piggy_bank";

    /// <summary>
    /// Null until the server's catalogue holds that product.
    /// </summary>
    public static LanneVik.Product GetProduct(string productId)
    {
        return MonoSingleton<ProductManager>.Instance.GetProduct(productId);
    }

    public static string GetPiggyBankProduct()
    {
        return PIGGY_BANK;
    }

    public static string GetMultiplierX2()
    {
        return MULTIPLIER_X2;
    }

    public static string GetMultiplierX4()
    {
        return MULTIPLIER_X4;
    }

    public static string GetMultiplierX8()
    {
        return MULTIPLIER_X8;
    }
}
