/*
 * One shop entry that shows a product's name, price, currency sprite and icon. A Buy click either
 * shows a tip for RMB-priced goods or asks for confirmation and then sends a buy request through
 * ShopModule.
 */
using UnityEngine;

public class ShopGroupItem : MonoBehaviour
{
    public UILabel LabName;
    public UILabel LabPrice;
    public UITexture TexIcon;
    public UISprite SprPrice;
    public UIButton BtnBuy;

    public void SetItemData(ShopData data)
    {
        LabName.text = data.Data.Name;
        LabPrice.text = data.Data.price.ToString();
        SprPrice.spriteName = GameIconNameTools.GetMoney(data.Data.priceType);
        GameIconNameTools.SetShopIcon(TexIcon, data.Data.Icon);

        // The ShopData is passed as the handler parameter and comes back as param1 in
        // BtnBuy_Click.
        UIExtraManager.SetButtonEventHandler(BtnBuy.gameObject, EnumButtonEvent.OnClick, BtnBuy_Click, data, null);
    }

    void BtnBuy_Click(ButtonScript obj, object args, object param1, object param2)
    {
        ShopData data = (ShopData)param1;
        // RMB-priced goods are not bought here. Only a message tip is shown.
        if (data.Data.priceType == (int)EnumMoneyType.RMB)
        {
            UIPanelManager.Instance.OpenMessageTips("暂不支持购买钻石", 3);
        }
        else
        {
            // The ShopData is passed again so the confirm callback receives it as param1.
            UIPanelManager.Instance.OpenDoubleMessageBox("是否要购买" + data.Data.Name + "？",
                BtnConfire_MsgOK, null, data);
        }
    }

    void BtnConfire_MsgOK(ButtonScript obj, object args, object param1, object param2)
    {
        ShopData data = (ShopData)param1;
        ShopModule _sm = ModuleManager.Instance.GetModule<ShopModule>();
        // Only the prototype id is sent to the shop module.
        _sm.SendMsgBuyItem(data.Data.PrototypeId);
    }
}
