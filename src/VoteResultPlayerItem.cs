/*
 * Cell that shows one player number as text.
 */
using UnityEngine;
public class VoteResultPlayerItem : MonoBehaviour
{
    public UILabel label_PlayerNumber;
    public void Init(int number)
    {
        label_PlayerNumber.text = string.Empty + number;
    }
}
