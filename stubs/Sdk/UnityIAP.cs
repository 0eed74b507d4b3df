// Stand-in for the in-app purchase SDK (UnityEngine.Purchasing), a billing stand-in: every
// purchase answers unpaid. Only a test's own call to ApproveNextPurchase makes one purchase pay.
using System;

namespace UnityEngine.Purchasing
{
    public enum PurchaseFailureReason { PaymentDeclined, UserCancelled }

    public class Product
    {
        public string id { get; internal set; }
    }

    public interface IStoreListener
    {
        void ProcessPurchase(Product product);
        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
    }

    public static class UnityPurchasing
    {
        static bool s_PayNext;

        static UnityPurchasing()
        {
            Engine.OnReset += () => s_PayNext = false;
        }

        /// <summary>For tests only: the next purchase is paid.</summary>
        public static void ApproveNextPurchase() { s_PayNext = true; }

        public static void InitiatePurchase(string productId, IStoreListener listener)
        {
            Product product = new Product { id = productId };
            bool paid = s_PayNext;
            s_PayNext = false;
            if (paid)
            {
                listener.ProcessPurchase(product);
            }
            else
            {
                listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
            }
        }
    }
}
