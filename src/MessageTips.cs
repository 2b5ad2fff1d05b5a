/*
 * Short-lived text tip that moves itself to the top layer on Start and destroys its own object
 * when a tween reports it has finished.
 */
using UnityEngine;

public class MessageTips : MonoBehaviour
{
    public UILabel label_Text;
    // Use this for initialization
    void Start()
    {
        UIManager.Instance.Set2Top(this.gameObject);
    }

    public void SetText(string text)
    {
        label_Text.text = text;
    }

    /// <summary>
    /// Its signature matches a UITweener finish callback, which lets a tween end remove the tip.
    /// </summary>
    public void ShowFinished(UITweener tween)
    {
        DestroyObject(this.gameObject);
    }
}
