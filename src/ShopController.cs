using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shop pop-up with the four products of AppConfigs. Buying asks the store; only a purchase the
/// store reports paid opens anything, by sending the pack's unlock message.
/// </summary>
public class ShopController : BasePopUp
{
    public const string Purchased_tips = "Thank you! The package is unlocked.";
    public const string Failed_tips = "The purchase was not completed.";

    /// <summary>
    /// One button a product, in the order of Products.
    /// </summary>
    public Button[] buyButtons;
    public Button closeButton;
    public Text message;

    private bool m_closing;

    /// <summary>
    /// The products as the shop lists them: full pack, patients (tools), levels, no ads.
    /// </summary>
    public static string[] Products
    {
        get { return new string[] { AppConfigs.Iapid_Full, AppConfigs.Iapid_Tools, AppConfigs.Iapid_Levels, AppConfigs.Iapid_Ads }; }
    }

    public static void ShowShop(Transform parent)
    {
        ShopController shop = Instantiate<ShopController>(Resources.Load<ShopController>("Shop"));
        if (parent != null)
        {
            shop.transform.SetParent(parent, false);
        }
        shop.transform.localScale = Vector3.one;
        shop.transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// Buys a product. An unpaid one opens nothing; a paid one sends its unlock message, and one
    /// bought before answers RepeatBuy_tips. onDone gets whether it was paid and the tip to show.
    /// </summary>
    public static void BuyProduct(string productId, Action<bool, string> onDone)
    {
        bool boughtBefore = PluginManager.Instance.IsPurchased(productId);
        PluginManager.Instance.Purchase(productId, paid =>
        {
            if (paid)
            {
                OnPurchased(productId);
            }
            if (onDone != null)
            {
                onDone(paid, boughtBefore ? AppConfigs.RepeatBuy_tips : paid ? Purchased_tips : Failed_tips);
            }
        });
    }

    private static void OnPurchased(string productId)
    {
        if (productId == AppConfigs.Iapid_Full)
        {
            PluginManager.Instance.IsAdRemovedByIAP = true;
            Messenger.DispatchEvent("event_unlock_full");
        }
        else if (productId == AppConfigs.Iapid_Tools)
        {
            Messenger.DispatchEvent("event_unlock_tools");
        }
        else if (productId == AppConfigs.Iapid_Levels)
        {
            Messenger.DispatchEvent("event_unlock_levels");
        }
        else if (productId == AppConfigs.Iapid_Ads)
        {
            PluginManager.Instance.IsAdRemovedByIAP = true;
        }
    }

    void Awake()
    {
        string[] products = Products;
        for (int i = 0; i < buyButtons.Length && i < products.Length; i++)
        {
            string productId = products[i];
            buyButtons[i].onClick.RemoveAllListeners();
            buyButtons[i].onClick.AddListener(() => OnClickBuy(productId));
        }
        closeButton.onClick.RemoveAllListeners();
        closeButton.onClick.AddListener(OnClickClose);
        message.text = string.Empty;
    }

    private void OnClickBuy(string productId)
    {
        AudioManager.Instance.PlaySoundEffect("UI/button");
        BuyProduct(productId, (paid, tips) =>
        {
            if (this != null)
            {
                message.text = tips;
            }
        });
    }

    private void OnClickClose()
    {
        if (m_closing)
        {
            return;
        }
        m_closing = true;
        AudioManager.Instance.PlaySoundEffect("UI/button");
        Close();
    }
}
