// Stands in for the iOS StoreKit plug-in's product description: a plain data class. Nothing buys with
// real money here, so no product list is ever filled.
public class StoreKitProduct
{
    public string productIdentifier;
    public string price;
    public string currencySymbol;
}
