/*
 * Base behaviour for each main-screen page. Init stores the page's index and the local positions
 * of its split-line markers. CenterPanel runs when the grid centers the page: it replays the arrow
 * tweens and moves the shared split lines to this page's positions. It then spaces each toggle
 * midway between its neighbouring lines, parks the arrows on the lines beside the selected toggle,
 * and widens that toggle's hit box. It finishes by calling the CenteredPanel hook. Init must run
 * before CenterPanel.
 */
using UnityEngine;

public class PanelDragControl : MonoBehaviour
{

    private Vector3[] splitLinePositionList;
    private int contentWidth;

    /// <summary>
    /// Stays -1 until Init runs; CenterPanel indexes toggles with it.
    /// </summary>
    protected int toggleIndex = -1;

    public int ToggleIndex
    {
        get { return toggleIndex; }
    }


    public virtual void Init(int index, GameObject[] splitLinePositions)
    {
        this.toggleIndex = index;

        splitLinePositionList = new Vector3[splitLinePositions.Length];
        for (int i = 0; i < splitLinePositions.Length; i++)
        {
            splitLinePositionList[i] = splitLinePositions[i].transform.localPosition;
        }
        // Half of this width and its negative serve as the outer edges for the first and last
        // toggles.
        contentWidth = 750;
    }


    /// <summary>
    /// 面板居中开始
    /// </summary>
    public void CenterPanel(UISprite[] splitLines, UIToggle[] toggles,GameObject arrowLeft,GameObject arrowRight)
    {
        TweenPosition tweenPosLeft = arrowLeft.GetComponentInChildren<TweenPosition>();
        TweenPosition tweenPosRight = arrowRight.GetComponentInChildren<TweenPosition>();
        tweenPosLeft.ResetToBeginning();
        tweenPosLeft.PlayForward();

        tweenPosRight.ResetToBeginning();
        tweenPosRight.PlayForward();

        for (int i = 0; i < splitLines.Length; i++)
        {
            // Split lines and stored positions are matched by index, so the page needs a stored
            // position for every split line.
            TweenPosition.Begin(splitLines[i].gameObject, 0.2f, splitLinePositionList[i]);
        }

        for (int i = 0; i < toggles.Length; i++)
        {
            float posX = 0;
            if (i - 1 < 0)
            {
                posX = (contentWidth / 4f + (splitLinePositionList[i].x / 2f));
                if (toggleIndex == i)
                {
                    arrowLeft.gameObject.SetActive(true);
                    arrowRight.gameObject.SetActive(false);
                    // Parenting the arrow to the split line and zeroing its position makes it ride
                    // along with that line's tween.
                    arrowLeft.transform.parent = splitLines[i].transform;
                    arrowLeft.transform.localPosition = Vector3.zero;
                    
                }
                    
            }
            else if (i >= splitLinePositionList.Length)
            {

                posX = (splitLinePositionList[i - 1].x / 2f) + (-contentWidth / 4f);

                if(toggleIndex == i)
                {
                    arrowLeft.gameObject.SetActive(false);
                    arrowRight.gameObject.SetActive(true);
                    arrowRight.transform.parent = splitLines[i - 1].transform;
                    arrowRight.transform.localPosition = Vector3.zero;
                }
            }
            else
            {
                // A middle toggle sits halfway between its two lines; for example, lines at 175
                // and -175 give 0.
                posX = (
                    (splitLinePositionList[i].x / 2f) +
                    (splitLinePositionList[i - 1].x / 2f)
                    );

                if (toggleIndex == i)
                {
                    arrowLeft.gameObject.SetActive(true);
                    arrowRight.gameObject.SetActive(true);
                    arrowLeft.transform.parent = splitLines[i].transform;
                    arrowLeft.transform.localPosition = Vector3.zero;
                    arrowRight.transform.parent = splitLines[i - 1].transform;
                    arrowRight.transform.localPosition = Vector3.zero;
                }
            }
            TweenPosition.Begin(toggles[i].gameObject, 0.2f, new Vector3(posX, toggles[i].transform.localPosition.y, toggles[i].transform.localPosition.z));
            // Only the collider's x size changes: 190 for the selected toggle, 144 for the others.
            if (toggleIndex != i)
                toggles[i].GetComponent<BoxCollider>().size = new Vector3(144, toggles[i].GetComponent<BoxCollider>().size.y, toggles[i].GetComponent<BoxCollider>().size.z);
            else
                toggles[i].GetComponent<BoxCollider>().size = new Vector3(190, toggles[i].GetComponent<BoxCollider>().size.y, toggles[i].GetComponent<BoxCollider>().size.z);
        }

        // The toggle is selected after the layout, and the CenteredPanel hook runs last so
        // subclasses react to a finished layout.
        toggles[toggleIndex].value = true;
        CenteredPanel();
    }

    #region 虚方法

    /// <summary>
    /// 面板居中之后的动作 可以进行初始化界面数据
    /// </summary>
    protected virtual void CenteredPanel()
    {

    }

    /// <summary>
    /// 取消居中
    /// </summary>
    public virtual void CancelCenterPanel()
    {
    }

    #endregion
}
