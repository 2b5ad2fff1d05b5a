/*
 * Shows the identity card for the IdentityData passed to SetUI and starts its position tween from
 * the point under the mouse. Tapping the message block unchecks TogglePlayButton, and
 * TweenPlayFinsh closes the UI only when it is unchecked.
 */
using UnityEngine;


public class IdentityTweenUI :BaseUI
{
    public UIToggle TogglePlayButton;
    public UITexture TexIdentity;
    public GameObject ObjNode;

    public TweenPosition TweenPos;

    public override EnumUIType GetUIType()
	{
		return EnumUIType.theIdentityTween;
	}

    protected override void SetUI(params object[] uiParams)
    {
        base.SetUI(uiParams);
		IdentityData data = (IdentityData)uiParams[0];
        TexIdentity.mainTexture = Utilities.GetIdentityCardTexture(data.Identity);

        // Setting the world position first and then reading localPosition turns the mouse point
        // into the tween's local-space start.
        TweenPos.transform.position = UICamera.mainCamera.ScreenToWorldPoint(Input.mousePosition);
        TweenPos.from = TweenPos.transform.localPosition;
    }

	protected override void OnLoadData()
	{
		UIManager.Instance.Set2Top(gameObject);
		UIExtraManager.SetUIToMessageBlock(gameObject, BtnClose_OnClick,false);
        // Checked on load, so a tween that finishes before any tap leaves the card open.
        TogglePlayButton.value = true;
        base.OnLoadData();
	}

    public void TweenPlayFinsh()
    {
        if (!TogglePlayButton.value)
        {
            UIManager.Instance.CloseMutexUI(GetUIType());
        }
    }

    private void BtnClose_OnClick(GameObject go)
    {
        TogglePlayButton.value = false;
    }
}
