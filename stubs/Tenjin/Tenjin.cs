using System;
using System.Collections;
using System.Collections.Generic;

public static class Tenjin
{
    public static BaseTenjin getInstance(string apiKey) { throw new System.NotImplementedException(); }
}
