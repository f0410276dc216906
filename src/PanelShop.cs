/*
 * Runs the shop. Init maps item slots to product IDs and readable names and binds the buttons.
 * Open refreshes the ad-removal button and localized prices. Each purchase click reports the
 * product on the event bus before calling GameManager.Purchase. A successful purchase either turns
 * on ad removal or opens the hint reward popup, whose Set adds the hints to storage. A rewarded
 * video grants bonus hints the same way, and a ChangeNoAds event hides the ad-removal button.
 */
using System.Collections.Generic;
using Qualetro.EventBusSystem;
using UnityEngine;

public class PanelShop : PopupBase
{
    //-- Editor Property
    [SerializeField]
    private UIButton btnClose = null;
    [SerializeField]
    private UIButton btnNoAds = null;
    [SerializeField]
    private UILabel lblNoAdsPrice = null;
    [SerializeField]
    private UIButton btnRestore = null;
    [SerializeField]
    private RewardAdButton rewardButton = null;
    [SerializeField]
    private List<ShopItem> items = null;
    [SerializeField]
    private List<UILabel> itemLabels = null;

    //-- Property
    private Dictionary<string, string> productNames = null;
    private Dictionary<int, string> hintProductIDs = null;

    //-- PopupPanel Life cycle
    public override void Init(Qualetro.PopupType _popupType)
    {
        base.Init(_popupType);
        EventBus.Subscribe<Qualetro.GameEventType>(OnGameEvent);
    
        InitHintProductIds();
        InitProductNames();

        EventDelegate.Set(btnClose.onClick, OnClick_Close);
        rewardButton.Init(OnClick_AD);

        // Each slot is given its list index and a click callback; OnClick_Item maps the reported
        // ID through hintProductIDs, whose keys run 0 to 5.
        for (int i = 0; i < items.Count; i++)
        {
            items[i].Init(i, OnClick_Item);
        }

        // Requires at least six labels, in the same order as the product constants.
        itemLabels[0].text = Constants.PID_CASH_001_AMT.ToString();
        itemLabels[1].text = Constants.PID_CASH_002_AMT.ToString();
        itemLabels[2].text = Constants.PID_CASH_003_AMT.ToString();
        itemLabels[3].text = Constants.PID_CASH_004_AMT.ToString();
        itemLabels[4].text = Constants.PID_CASH_005_AMT.ToString();
        itemLabels[5].text = Constants.PID_CASH_006_AMT.ToString();

    }

    public override void Open(System.Action _onFinishOpening, System.Action _onClose)
    {
        base.Open(_onFinishOpening, _onClose);

        SetNoAdsButton();
        // Prices are refreshed on every opening from GameManager's localized store prices rather
        // than fixed at Init.
        SetProductPrice();


        EventBus.Dispatch(Qualetro.GameEventType.OpenShop);
    }

    private void InitHintProductIds()
    {
        hintProductIDs = new Dictionary<int, string>();
        hintProductIDs.Add(0, Constants.PID_CASH_001);
        hintProductIDs.Add(1, Constants.PID_CASH_002);
        hintProductIDs.Add(2, Constants.PID_CASH_003);
        hintProductIDs.Add(3, Constants.PID_CASH_004);
        hintProductIDs.Add(4, Constants.PID_CASH_005);
        hintProductIDs.Add(5, Constants.PID_CASH_006);
    }

    private void InitProductNames()
    {
        productNames = new Dictionary<string, string>();
        // Readable names sent with the click event; each hint pack is named from its amount, e.g.
        // an amount of 10 gives "Hint_10".
        productNames.Add(Constants.PID_NO_ADS, "NoAds");
        productNames.Add(Constants.PID_CASH_001, string.Format("Hint_{0}", Constants.PID_CASH_001_AMT));
        productNames.Add(Constants.PID_CASH_002, string.Format("Hint_{0}", Constants.PID_CASH_002_AMT));
        productNames.Add(Constants.PID_CASH_003, string.Format("Hint_{0}", Constants.PID_CASH_003_AMT));
        productNames.Add(Constants.PID_CASH_004, string.Format("Hint_{0}", Constants.PID_CASH_004_AMT));
        productNames.Add(Constants.PID_CASH_005, string.Format("Hint_{0}", Constants.PID_CASH_005_AMT));
        productNames.Add(Constants.PID_CASH_006, string.Format("Hint_{0}", Constants.PID_CASH_006_AMT));
    }

    private void SetNoAdsButton()
    {
        var noAdsMode = UserStorage.NoAds;
        // Hidden once ad removal is owned; the click binding and price are set only while the
        // button is shown.
        btnNoAds.gameObject.SetActive(!noAdsMode);
        if (!noAdsMode)
        {
            EventDelegate.Set(btnNoAds.onClick, OnClick_NoAds);
            lblNoAdsPrice.text = GameManager.instance.GetProductLocalizedPrice(Constants.PID_NO_ADS);
        }
    }

    private void SetProductPrice()
    {
        for (int i = 0; i < items.Count; i++)
        {
            var price = GameManager.instance.GetProductLocalizedPrice(hintProductIDs[items[i].GetID()]);
            items[i].SetPrice(price);
        }
    }

    //-- Button Action
    private void OnClick_Close()
    {
        GameManager.instance.ClosePopupWithoutTween(Qualetro.PopupType.shop);
    }

    private void OnClick_AD()
    {
        HeyzapControl.instance.ShowRewardVideo(()=>
        {
            // The reward popup opens only when the video's callback runs, in Bonus mode with the
            // shop's fixed count.
            OpenHintRewardPanel(Constants.REWARD_COUNT_SHOP, PanelHintStageReward.Mode.Bonus);
        });
    }

    private void OnClick_NoAds()
    {
        Dispatch_ClickProduct(Constants.PID_NO_ADS);
        // The same success handler serves every product and branches on the returned ID.
        GameManager.instance.Purchase(Constants.PID_NO_ADS, OnSuccessPurchase);
    }

    private void OnClick_Item(int _itemID)
    {
        string productID = hintProductIDs[_itemID];
        Dispatch_ClickProduct(productID);
        GameManager.instance.Purchase(productID, OnSuccessPurchase);
    }

    //-- Custom
    private void Dispatch_ClickProduct(string _productID)
    {
        var price = GameManager.instance.GetProductLocalizedPrice(_productID);
        // The event carries the readable name and the localized price; the product ID must be in
        // productNames, or the lookup throws.
        var param = new Dictionary<string, string>() {
            {"name", productNames[_productID]},
            {"price", price} };

        EventBus.Dispatch(Qualetro.GameEventType.ClickProduct, param);
    }

    private void OpenHintRewardPanel(int _hintCount, PanelHintStageReward.Mode _mode)
    {
        var hintRewardPanel = GameManager.instance.OpenPopup(Qualetro.PopupType.hintStageReward) as PanelHintStageReward;
        // Hints are added inside Set, so if the opened popup is not a PanelHintStageReward,
        // nothing is granted.
        if (null == hintRewardPanel) { return; }
        hintRewardPanel.Set(_hintCount, _mode);
    }

    private void OnGameEvent(Qualetro.GameEventType _e)
    {
        switch (_e)
        {
            case Qualetro.GameEventType.ChangeNoAds:
                SetNoAdsButton();
                break;
        }
    }

    private void OnSuccessPurchase(string _id)
    {
        Debug.Log(string.Format("*****OnSuccessPurchase - {0}*****", _id));

        var hintCount = 0;
        // Ad removal is stored, the banner hidden and a confirmation opened; hintCount stays 0, so
        // no reward popup follows.
        if (string.Equals(_id, Constants.PID_NO_ADS))            
        {
            UserStorage.NoAds = true;
            GameManager.instance.HideBanner();
            GameManager.instance.OpenPopup(Qualetro.PopupType.noAdsPurchaseConfirm);
        }
        else if (string.Equals(_id, Constants.PID_CASH_001))
        {
            hintCount = Constants.PID_CASH_001_AMT;
        }
        else if (string.Equals(_id, Constants.PID_CASH_002))
        {
            hintCount = Constants.PID_CASH_002_AMT;
        }
        else if (string.Equals(_id, Constants.PID_CASH_003))
        {
            hintCount = Constants.PID_CASH_003_AMT;
        }
        else if (string.Equals(_id, Constants.PID_CASH_004))
        {
            hintCount = Constants.PID_CASH_004_AMT;
        }
        else if (string.Equals(_id, Constants.PID_CASH_005))
        {
            hintCount = Constants.PID_CASH_005_AMT;
        }
        else if (string.Equals(_id, Constants.PID_CASH_006))
        {
            hintCount = Constants.PID_CASH_006_AMT;
        }

        // An unrecognized ID also leaves hintCount at 0 and does nothing.
        if (0 < hintCount)
        {
            OpenHintRewardPanel(hintCount, PanelHintStageReward.Mode.Purchase);
        }
    }
}
