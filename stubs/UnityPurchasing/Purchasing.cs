// SKELETON: issue 4 writes the billing stand-in (Unity IAP) that IAPAdapter uses.
namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable }
}
