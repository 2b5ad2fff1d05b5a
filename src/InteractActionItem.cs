/*
 * Shows one interaction button with its icon, name, and either a price or a free marker.
 * SetItemData stores the prototype that is shown. A click on ObjEvent hands that stored prototype
 * to InteractActionModule.CheckSendInteractAction, which decides whether the action is sent.
 */
using UnityEngine;
public class InteractActionItem : MonoBehaviour {
    public UISprite SprIcon;
    public UISprite SprPrice;
    public UILabel LabPrice;
    public UILabel LabName;
    public GameObject ObjFree;
    public GameObject ObjPrice;
    public GameObject ObjEvent;
    private InteractPrototype _data;

    private void Start()
    {
        // The click handler is registered once, in Start. Later SetItemData calls only replace
        // _data, which the handler reads at click time.
        UIExtraManager.SetButtonEventHandler(ObjEvent, EnumButtonEvent.OnClick, EventClickIcon);
    }

    private void EventClickIcon(ButtonScript obj, object args, object param1, object param2)
    {
        var module = ModuleManager.Instance.GetModule<InteractActionModule>();
        module.CheckSendInteractAction(_data);
    }

    public void SetItemData(InteractPrototype data)
    {
        _data = data;
        SprIcon.spriteName = data.Icon;
        LabName.text = data.Name;
        // A price of 0 or less shows the free marker and hides the price node.
        if (data.priceValue > 0)
        {
            Utilities.SetActive(ObjPrice, true);
            Utilities.SetActive(ObjFree, false);
            // The currency sprite is chosen from priceType, and the amount is shown as plain text.
            SprPrice.spriteName = GameIconNameTools.GetMoney(data.priceType);
            LabPrice.text = data.priceValue.ToString();
        }
        else
        {
            Utilities.SetActive(ObjPrice, false);
            Utilities.SetActive(ObjFree, true);
        }
    }
}
