/*
 * A currency code and a list of float prices.
 */
using System.Collections.Generic;

public class ShopPricesData
{
    public string currencyCode;
    public List<float> prices;
}
