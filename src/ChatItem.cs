/*
 * Lays out one chat message as NGUI labels under Content. InitData stores the message, the usable
 * width and a template UILabel, then calculateContent splits the text with FontUtility.SubString
 * into pieces that fit the width left on each line. subLine places each piece and recurses on the
 * rest, newLine gives the finished line its vertical positions and moves it into _contentList, and
 * buildContent creates one child per entry. Horizontal bookkeeping lives in surplusWidth and
 * surplusWidthTemp, vertical bookkeeping in lastLineHeight and currentLine, and OnDisable resets
 * them so the item can be reused. When the item is enabled, resetSize fits its BoxCollider to the
 * built content at the end of the frame.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

/// <summary>
/// 聊天信息条目
/// </summary>
public class ChatItem : MonoBehaviour
{
    //当前行数
    private int currentLine = 1;
    //每行间距（每次向右截取一个字符进行绘制进行宽度判断，如果冲空间，添加一行）
    private int SubWidth = 1;
    //频道
    [Header("频道")]
    public UISprite Icon;
    //名字
    [Header("名字")]
    public UILabel LblName;
    //聊天正文父节点
    [Header("聊天正文父节点")]
    public GameObject Content;
    //行高度
    [Header("行间距")]
    public float HeightInterval;        // 行v间距


    protected ChatMsgData message;        // 聊天数据

    /// <summary>
    /// Set from InitData's width; surplusWidth and surplusWidthTemp are reset to it at every new
    /// line.
    /// </summary>
    protected int totalWidth;                     //  能容纳的宽度 （  width +  mmargin）

    private UILabel _labTemplate;             // 唯一 UILabel

    /// <summary>
    /// Collects the finished lines in order; buildContent turns each entry into a child object.
    /// </summary>
    private List<ChatContentData> _contentList;       // 打印出来的 UILabel 列表

    /// <summary>
    /// Entries of the line being filled; newLine gives them their y values and moves them into
    /// _contentList.
    /// </summary>
    private List<ChatContentData> _lineContent;       // 一行的 文字
    //剩余 的宽度
    private int surplusWidth;                              // 字符串绘制过程中剩余的宽度

    /// <summary>
    /// Written by FontUtility.SubString as the width left after the first returned piece; subLine
    /// copies it into surplusWidth only after that piece is placed.
    /// </summary>
    private int surplusWidthTemp;                               // 备份当前的宽度计算值，用于下次迭代

    /// <summary>
    /// Stays 0 through the first line, so the first line sits at y 0 and every later line is one
    /// step lower, see newLine.
    /// </summary>
    private float lastLineHeight;                               // 上一行的垂直坐标

    /// <summary>
    /// Set to 33 by 33 in InitData; its height is the line step for any line that holds an icon or
    /// animation.
    /// </summary>
    private Vector2 picSize;                                            //用于绘制 图标占用的宽度，视情况修改 

    private string strName;                                               //  名字



    private const int COMMON_DEPTH = 100;          // UI 层级
    private ChatModule chatModule;                      //  聊天 MoDule

    private List<GameObject> _listLab = new List<GameObject>();             // 打印出来的 UILabel 列表



    /// <summary>
    /// InitData stores twice the passed value, so resetSize adds the padding once above and once
    /// below the content bounds.
    /// </summary>
    private float heightPadding;                          //高度的 扩展， 一般是背景 与 文本的差值

    private bool isCanClick = true;                       // 是否可以点击，根据 reVipLevel 进行控制

    private bool isInMainUI = false;                  // 聊天内容是否在主界面上显示，有较大的不同，需要调整大小与位置等值


    void OnEnable()
    {
        // Runs on every enable, so a reused item is measured again. Waits for the end of the frame
        // so the labels built in InitData exist before their bounds are measured.
        StartCoroutine(resetSize());
    }

    /// <summary>
    /// 构建消息
    /// </summary>
    /// <param name="data"></param>
    public void InitData(ChatMsgData data, int width, UILabel tp, bool isCanClick = true, float heightPadding = 0, bool isInMainUI = false)
    {
        chatModule = ModuleManager.Instance.GetModule<ChatModule>();

        this.message = data;
        this.totalWidth = width;
        this._labTemplate = tp;

        this.isCanClick = isCanClick;

        // Every message starts on an empty line of full width, which the checks in
        // calculateContent compare against.
        this.surplusWidth = totalWidth;

        _contentList = new List<ChatContentData>();

        this.picSize = new Vector2(33, 33);
        this.heightPadding = heightPadding * 2;

        this.isInMainUI = isInMainUI;
        // Layout runs synchronously here; the collider is sized later by the coroutine started in
        // OnEnable.
        calculateContent();

    }

    private void newLine()
    {
        if (currentLine > 1)
        {
            float picHeight = 0;
            // One icon or animation is enough to switch the whole line to the taller picture step.
            ChatContentData pic = _lineContent.Find(p => p.DataType == EnumChatDataType.Icon || p.DataType == EnumChatDataType.Anmation);
            if (pic != null)
            {
                picHeight = picSize.y;
            }
            foreach (ChatContentData temp in _lineContent)
            {
                if (temp.DataType == EnumChatDataType.String
                    || temp.DataType == EnumChatDataType.Item
                    || temp.DataType == EnumChatDataType.Pet
                    || temp.DataType == EnumChatDataType.Team
                    || temp.DataType == EnumChatDataType.Name
                    || temp.DataType == EnumChatDataType.GangCreate
                    || temp.DataType == EnumChatDataType.Translate
                    || temp.DataType == EnumChatDataType.NPCorMonsterName
                    || temp.DataType == EnumChatDataType.UI)
                {
                    if (picHeight > 0)
                    {
                        temp.Position = new Vector2(temp.Position.x, lastLineHeight - (picHeight + HeightInterval));
                    }
                    else
                    {
                        temp.Position = new Vector2(temp.Position.x, lastLineHeight - (_labTemplate.fontSize + HeightInterval));
                    }

                }
                else if (temp.DataType == EnumChatDataType.Anmation || temp.DataType == EnumChatDataType.Icon)
                {
                    // fontSize / 2 is integer division, so a size of 21 contributes 10. With
                    // fontSize 20, HeightInterval 4, picSize.y 33 and lastLineHeight -24, y = -24
                    // - (10 + 4 + 16.5) = -54.5.
                    temp.Position = new Vector2(temp.Position.x, lastLineHeight - (_labTemplate.fontSize / 2 + HeightInterval + picSize.y / 2));
                }
            }
            if (picHeight > 0)
            {
                lastLineHeight -= picHeight + HeightInterval;
            }
            else
            {
                lastLineHeight -= _labTemplate.fontSize + HeightInterval;
            }
        }
        else
        {
            foreach (ChatContentData temp in _lineContent)
            {
                if (temp.DataType == EnumChatDataType.Anmation || temp.DataType == EnumChatDataType.Icon)
                {
                    // On the first line an icon is raised by half the gap between picture and font
                    // height: (33 - 20) / 2 = 6.5 for a 20-point font.
                    temp.Position = new Vector2(temp.Position.x, (picSize.y - _labTemplate.fontSize) / 2);
                }
                else if (temp.DataType == EnumChatDataType.ChannelIcon)
                {
                    temp.Position= new Vector2(temp.Position.x, 10);
                }
                else if (temp.DataType == EnumChatDataType.VIPIcon)
                {
                    temp.Position = new Vector2(temp.Position.x, 10);
                }
            }
        }

        // Entries keep their order, so buildContent creates children line by line, left to right.
        _contentList.AddRange(_lineContent);

        _lineContent.Clear();

        // Both widths reset so the next SubString call measures against a full line.
        surplusWidth = totalWidth;
        surplusWidthTemp = totalWidth;
        // Only the value 1 takes the first-line branch above; every later count uses the
        // stacked-line branch.
        currentLine++;
    }



    //每行的头部为频道，名字，以及等级图标， 正文内容（表情：图片，颜色，超链接等）


    virtual protected void calculateContent()
    {
        // A fresh line list per call; newLine and subLine need it to be non-null.
        _lineContent = new List<ChatContentData>();

        string text = message.Content;

        // newLine resets surplusWidth to totalWidth, so on a fresh line these checks only fire
        // when totalWidth itself is below 1 or below the font size; each firing closes an empty
        // line and advances currentLine.
        if (surplusWidth < 1)                           // 判断当前行的剩余空间，不满足则直接进行新行构造
        {
            newLine();
        }

        // 填充不进行断行
        if (surplusWidth < _labTemplate.fontSize)   // 判断行宽度不足，则换行
        {
            newLine();
        }

        // SubString gets the step SubWidth and the width left on this line; subLine treats its
        // first entry as the piece that fits and a second entry as the overflow, and the width
        // left after the piece comes back through surplusWidthTemp.
        List<string> list = FontUtility.SubString(text, SubWidth, surplusWidth, out surplusWidthTemp, _labTemplate);

        subLine(list, EnumChatDataType.String);   // 依次添加文字

        // Closes the last, possibly partial line so its entries reach _contentList before
        // building.
        newLine();    // 构造后的 list 数据可能没有行满，进行换行，清空本行临时列表，初始化宽度值

        buildContent();
    }
    /// <summary>
    /// 得到显示内容
    /// </summary>
    /// <param name="ls"></param>
    private void subLine(List<string> ls, EnumChatDataType dataType)
    {
        // ls must hold at least one entry; ls[0] is the piece that fits on the current line.
        string temp = ls[0];
        // x is the piece's horizontal centre: width already used on the line plus half its
        // measured width. With totalWidth 300, surplusWidth 300 and a piece 120 wide, x = 0 + 60 =
        // 60.
        int x = totalWidth - surplusWidth + (int)FontUtility.Measure(_labTemplate, temp).x / 2;
        // Committed only after x is computed, because x needs the width used before this piece.
        surplusWidth = surplusWidthTemp;
        _lineContent.Add(GenerateContentData(x, dataType, temp));
        if (ls.Count > 1)
        {
            // The overflow moves to a new line and is split again; the recursion ends once
            // SubString returns a single piece.
            newLine();
            string subStr = ls[1];

            if (surplusWidth < _labTemplate.fontSize)   // 判断行宽度不足，则换行
            {
                newLine();
            }
            List<string> list = FontUtility.SubString(subStr, SubWidth, surplusWidth, out surplusWidthTemp, _labTemplate);
            subLine(list, dataType);
        }

    }

    //list contentList 图片路径列表
    private ChatContentData GenerateContentData(int x, EnumChatDataType dataType, string content, List<string> contentList = null)
    {
        // Every entry starts at y 0; newLine sets the vertical position when its line closes.
        ChatContentData data = new ChatContentData();
        data.Position = new Vector2(x, 0);
        data.DataType = dataType;
        // String, Name and NPCorMonsterName keep only Content, Icon and Animation only
        // ContentList, Item, Pet, Team, GangCreate, Translate and UI keep both, ChannelIcon and
        // Audio keep Content and VIPIcon the list; any other type, None included, keeps neither.
        switch (dataType)
        {
            case EnumChatDataType.String:
                data.Content = content;
                break;
            case EnumChatDataType.Name:
                data.Content = content;
                break;
            case EnumChatDataType.NPCorMonsterName:
                data.Content = content;
                break;

            default:
                if (dataType == EnumChatDataType.Anmation || dataType == EnumChatDataType.Icon)
                {
                    data.ContentList = contentList;
                }
                else if (dataType == EnumChatDataType.Item
                    || dataType == EnumChatDataType.Pet
                    || dataType == EnumChatDataType.Team
                    || dataType == EnumChatDataType.GangCreate
                    || dataType == EnumChatDataType.Translate
                    || dataType == EnumChatDataType.UI)
                {
                    data.Content = content;
                    data.ContentList = contentList;
                }
                else if (dataType == EnumChatDataType.ChannelIcon)
                {
                    data.Content = content;
                }
                else if (dataType == EnumChatDataType.Audio)
                {
                    data.Content = content;
                }
                else if (dataType == EnumChatDataType.VIPIcon)
                {
                    data.ContentList = contentList;
                }
                break;
        }

        return data;
    }
    //构造消息
    private void buildContent()
    {
        // Walks the entries in layout order and creates one child of Content per entry.
        for (int i = 0; i < _contentList.Count; i++)
        {
            ChatContentData data = _contentList[i];
            // str becomes the child's name; only None and String set it, so other types get an
            // empty name.
            string str = string.Empty;
            bool isSuccess = true;
            switch (data.DataType)
            {
                case EnumChatDataType.None:
                    str = "string";
                    // Empty None or String entries are skipped, so no blank label is created;
                    // entries of other types are always built.
                    if (string.IsNullOrEmpty(data.Content))
                    {
                        isSuccess = false;
                    }
                    break;
                case EnumChatDataType.String:
                    str = "string";
                    if (string.IsNullOrEmpty(data.Content))
                    {
                        isSuccess = false;
                    }
                    break;
            }


            if (isSuccess)
            {
                GameObject child = null;
                if (data.DataType == EnumChatDataType.String
                    || data.DataType == EnumChatDataType.Item
                    || data.DataType == EnumChatDataType.Pet
                    || data.DataType == EnumChatDataType.Team
                    || data.DataType == EnumChatDataType.Name
                    || data.DataType == EnumChatDataType.GangCreate
                    || data.DataType == EnumChatDataType.Translate
                       || data.DataType == EnumChatDataType.NPCorMonsterName
                    || data.DataType == EnumChatDataType.UI
                    )
                {
                    // Text types are cloned from the template label so they share its font
                    // settings; SetActive(true) makes the clone visible whatever the template's
                    // active state.
                    child = NGUITools.AddChild(Content, _labTemplate.gameObject);            //初始化对象
                    child.SetActive(true);
                }
                else
                {
                    // Every other type gets a bare object holding only a Transform under Content.
                    child = new GameObject();
                    child.transform.parent = Content.transform;
                }

                child.name = str;
                child.layer = Content.layer;

                // Positions are local to Content: x is the piece centre from subLine, y the line
                // offset from newLine.
                child.transform.localPosition = new Vector3(data.Position.x, data.Position.y);
                child.transform.localScale = Vector3.one;

                if (data.DataType == EnumChatDataType.String
                    || data.DataType == EnumChatDataType.Item
                    || data.DataType == EnumChatDataType.Pet
                    || data.DataType == EnumChatDataType.Team
                    || data.DataType == EnumChatDataType.Name
                    || data.DataType == EnumChatDataType.GangCreate
                    || data.DataType == EnumChatDataType.Translate
                    || data.DataType == EnumChatDataType.NPCorMonsterName
                    || data.DataType == EnumChatDataType.UI
                    )
                {
                    UILabel itemLabel = child.GetComponent<UILabel>();
                    // Wrapping is turned off because subLine has already broken the text to the
                    // line width.
                    itemLabel.overflowMethod = UILabel.Overflow.ResizeFreely;        // 不折行

                    if (data.DataType == EnumChatDataType.String || data.DataType == EnumChatDataType.NPCorMonsterName)
                    {
                        // Only String and NPCorMonsterName receive their text here; other label
                        // types keep the text cloned from the template.
                        itemLabel.text = data.Content;
                    }

                    // Only label children enter _listLab, the list OnDisable destroys.
                    _listLab.Add(child);
                }
            }
        }
    }

    //  制作背景
    private IEnumerator resetSize()
    {
        yield return new WaitForEndOfFrame();

        // Bounds of every widget under this item, in the item's local space, which includes the
        // labels built under Content.
        Bounds bl = NGUIMath.CalculateRelativeWidgetBounds(transform);

        UIDragScrollView drag = gameObject.GetComponent<UIDragScrollView>();
        // The collider is only managed on items that carry UIDragScrollView; a missing BoxCollider
        // is added.
        if (drag != null)
        {
            BoxCollider bcl = gameObject.GetComponent<BoxCollider>();
            if (bcl == null)
            {
                bcl = gameObject.AddComponent<BoxCollider>();
            }
            // Width and x centre keep the collider's existing values; the height is content height
            // plus heightPadding. With bounds 60 high and 5 passed to InitData, the height is 70.
            bcl.size = new Vector3(bcl.size.x, bl.size.y + heightPadding, 0);
            bcl.center = new Vector3(bcl.center.x, bl.center.y, 0);

        }

    }
    void OnDisable()
    {
        // Clears state so the item can be reused; the destroyed labels leave _listLab too.
        _contentList.Clear();
        _lineContent.Clear();

        // Counters return to their state before InitData; InitData sets surplusWidth back to the
        // full width.
        currentLine = 1;
        surplusWidth = 0;
        surplusWidthTemp = 0;
        lastLineHeight = 0;

        for (int i = 0; i < _listLab.Count; i++)
        {
            GameObject.Destroy(_listLab[i]);
        }
        _listLab.Clear();
    }
}
