/*
 * Displays one mail entry in the mail list and forwards a claim click to EmailModule. SetItemData
 * fills title and content, picks the icon sprite by state, shows the claim button only for CanTake
 * and the read marker only for Normal; EventGet later sends the stored mail's Id.
 */
using UnityEngine;

public class EmailItem : MonoBehaviour
{
    public UISprite SprIcon;
    public UILabel LabTitle;
    public UILabel LabContent;
    public UIButton BtnGet;
    public GameObject ObjRead;
    public GameObject ObjBg;

    private EmailData _itemData;

    void Start()
    {
        UIExtraManager.SetButtonEventHandler(BtnGet.gameObject, EnumButtonEvent.OnClick, EventGet);
    }

    public void SetItemData(EmailData data, int idx)
    {
        _itemData = data;
        if (data != null)
        {
            LabTitle.text = data.Title;
            LabContent.text = data.Content;
            if (data.State == EnumEmailState.None)
            {
                SprIcon.spriteName = "lrs_ui_youjianbiao";
            }
            else
            {
                SprIcon.spriteName = "lrs_ui_libaobiao";
            }
            Utilities.SetActive(BtnGet.gameObject, data.State == EnumEmailState.CanTake);
            Utilities.SetActive(ObjRead, data.State == EnumEmailState.Normal);
        }else{
            GameDebug.LogError("  Item Data Is null     . Email Data ! ");
        }

        // The background alternates by idx, shown for even and hidden for odd, even when data is
        // null.
        Utilities.SetActive(ObjBg, idx % 2 == 0);
    }

    private void EventGet(ButtonScript obj, object args, object param1, object param2)
    {
        if(_itemData != null){
            ModuleManager.Instance.GetModule<EmailModule>().SendMsgGet(_itemData.Id);
        }else{
            GameDebug.LogError("EventGet  Item Data Is null     . Email Data ! ");
        }
    }
}
