/*
 * Fills one notice row's title and content labels from a NoticeData.
 */
using UnityEngine;

public class NoticeItem : MonoBehaviour {
    public UILabel label_title;
    public UILabel label_content;

    public void SetData(NoticeData noticeData) {
        label_title.text = noticeData.title;
        label_content.text = noticeData.content;
    }
}
