using UnityEngine;
using System;

    // FORMAT INAPP CLASS TO APP

    [Serializable]
    public class TGInAppPurchase {
        public string bundle;
        public string title;
        public string description;
        public TGPurchaseType purchaseType;
        public string tier;
        public bool purchased;
        public string[] includeOn;
        public TGInAppsCurrencyName currencyName;
        public float currencyPurchaseAmount;
        public float currencyStartAmount;
        public float price;
        public float packItemsPrice; // Preço total dos itens do pack CASO FOSSE COMPRAR EM SEPARADO
        public float packDiscount; // Desconto percentual do pack comprado em (0 a 1)
        public string priceText = "Loading...";
        public string packItemsPriceText = string.Empty;
        public string packDiscountText = string.Empty;
        public bool availableToPurchase;
        public TGInAppsCustomData customData;
        public string screenShotPath = Application.dataPath + "/Plugins/_ProjectConfig_/INAPPS_CSV/menu_screenshot.png";
    }

