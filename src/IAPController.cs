using UnityEngine;
using UnityEngine.Purchasing;
using System.Collections.Generic;

namespace IAPGame
{
    /// <summary>
    /// A coin pack in the shop: its product id and the coins it pays.
    /// </summary>
    public class ProductIAP
    {
        public string name;
        public int receiveCoin;
    }

    /// <summary>
    /// Sells the coin packs through the store. Coins are added only when the store answers paid.
    /// </summary>
    public class IAPController : IStoreListener
    {
        private static IAPController m_Instance;

        public static IAPController Instance
        {
            get
            {
                if (m_Instance == null)
                {
                    m_Instance = new IAPController();
                }
                return m_Instance;
            }
        }

        public List<ProductIAP> listProducts = new List<ProductIAP>
        {
            new ProductIAP { name = "Pack1", receiveCoin = GameConfig.IAP_PACK1 },
            new ProductIAP { name = "Pack2", receiveCoin = GameConfig.IAP_PACK2 },
            new ProductIAP { name = "Pack3", receiveCoin = GameConfig.IAP_PACK3 },
            new ProductIAP { name = "Pack4", receiveCoin = GameConfig.IAP_PACK4 },
        };

        public void BuyProductID(string productId)
        {
            UnityPurchasing.InitiatePurchase(productId, this);
        }

        public void ProcessPurchase(Product product)
        {
            ProductIAP pack = listProducts.Find(p => p.name == product.id);
            if (pack != null)
            {
                BattleManager.Instance.playerInfo.AddCoin(pack.receiveCoin, true);
            }
        }

        public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
        {
            Debug.Log("Purchase " + product.id + " failed: " + reason);
        }
    }
}
