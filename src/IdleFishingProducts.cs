using System;
using System.Collections;
using System.Collections.Generic;

public static class IdleFishingProducts
{
    public static LanneVik.Product GetProduct(string productId) { throw new System.NotImplementedException(); }
    public static string GetPiggyBankProduct() { throw new System.NotImplementedException(); }
    public static string GetMultiplierX2() { throw new System.NotImplementedException(); }
    public static string GetMultiplierX4() { throw new System.NotImplementedException(); }
    public static string GetMultiplierX8() { throw new System.NotImplementedException(); }
}
