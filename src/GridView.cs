/*
 * Pools a small set of NGUI list items over a data list of any length and recycles them as the
 * panel scrolls. InitViewList sizes the pool from maxPerLine and the panel's clip region, creates
 * items through the itemForRowAtIndexPath callback, then calls Reposition to lay them out and bind
 * data. Every clip movement of the panel runs UpdateData, which wraps items that drifted more than
 * half a block from the panel centre to the opposite end and rebinds them. UpdateItem derives each
 * item's data index from its local position through CalcItemRowCol, and MoveToIndex reads back the
 * ItemIndex written there. InitViewList must have run before UpdateList or MoveToIndex, since both
 * use the pool, the data list and the scroll view it sets up.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using System;
using System.Linq;

public class GridView : UIGrid
{
	//设置是横向还是纵向的标志
	protected bool mHorizontal = false;
	//存放显示的对象列表
	public List<ListItemBase> itemList;
	//存放实际对象列表
	protected List<object> allItemDatalist;
	//保存自身的Transform对象
	protected Transform myTransform;
	//存放UIScrollView对象
	protected UIScrollView mScroll;
	
	//数据放置超出界限后，是否自动显示以前隐藏的项
	//因为Item的父对象会进行移动，如果设置为True，则每次超出界限的Item对象都会主动Active 为True
	private bool loopGridView = true;
	/// <summary>
	/// Total data rows: maxPerLine under Vertical arrangement, otherwise ceil(count / maxPerLine);
	/// it bounds a wrapped item's row and is the stride of the column-major index.
	/// </summary>
	private int allRow = 1;
	/// <summary>
	/// Called once per pooled slot with indices 0 up to pool size minus one, and must return the
	/// created ListItemBase; CreateNewItem builds one from a template.
	/// </summary>
	public GridView.GetItem itemForRowAtIndexPath;
	/// <summary>
	/// Returns an item count that InitViewList and CalcItemCount cap at loadRow * loadCol, so the
	/// pool never exceeds one load block.
	/// </summary>
	public GridView.NumOfRows numOfRows;
	/// <summary>
	/// Total data columns: maxPerLine under Horizontal arrangement, otherwise ceil(count /
	/// maxPerLine); it bounds a wrapped item's column and is the row-major stride.
	/// </summary>
	private int allCol = 1;
	//一次加载的行数
	private int loadRow = 1;
	//一次加载的列数
	private int loadCol = 1;
	//显示的行数
	private int viewRow = 1;
	//显示的列数
	private int viewCol = 1;
	/// <summary>
	/// Panel position and clip offset captured in Awake; InitViewList restores both so a rebuilt
	/// list starts at its origin, and MoveToIndex scrolls back to scrollSrcPos.
	/// </summary>
	private Vector3 scrollSrcPos = Vector3.zero;
	private Vector2 clipOffset = Vector2.zero;
	//拥有本脚本的管理对象，用来进行更新操作
	private Component superManager;

    public delegate int NumOfRows(GridView gridView);
	
	public delegate ListItemBase GetItem(GridView gridView, int index);
	
	/// <summary>
	/// Raised only around the UpdateData calls made from Reposition and UpdateListData, not when
	/// UpdateData runs from onClipMove.
	/// </summary>
	private bool mFirstTime = false;
	
	void Awake()
	{
		mPanel = NGUITools.FindInParents<UIPanel>(gameObject);
		//如果存在Panel，就将源坐标存起来
		if (mPanel != null) 
		{
			mScroll = mPanel.GetComponent<UIScrollView>();
            scrollSrcPos   = mPanel.transform.localPosition;
            clipOffset     = mPanel.clipOffset;           
		}
	}
	
	/// <summary>
    /// 显示的Item 对象进行初始化
    /// Item对象的显示和隐藏
	/// </summary>
	/// <returns>The view list.</returns>
	/// <param name="itemDataList">Item data list.</param>
	/// <param name="movement">Movement.</param>
    /// <param name="manager">Manager.</param>
	public IEnumerator InitViewList(List<object> itemDataList, UIScrollView.Movement movement, Component manager = null,Action<object> action=null,object o=null)
	{       
        //每次initview应该为空
        superManager = manager;     
        myTransform = transform;

		itemList = new List<ListItemBase>();
		
        // Unity defers Destroy to the end of the frame, so waiting here lets the old scroll view
        // and children go before a new UIScrollView is added and new items are created.
        yield return StartCoroutine(ClearChild());
                
		if (mPanel != null)
		{
			//当initview时，要保证panel的当时position
            mPanel.transform.localPosition   = scrollSrcPos;
            mPanel.clipOffset                = clipOffset;

			// A fresh UIScrollView is added on every init; mHorizontal follows its movement and
			// picks the UpdateData branch independently of the grid's arrangement.
			mScroll = mPanel.gameObject.AddComponent<UIScrollView>();
			mScroll.movement = movement;
			mScroll.disableDragIfFits = true;
			
			if (mScroll.movement == UIScrollView.Movement.Horizontal)
			{
				mHorizontal = true;
			}
			else if (mScroll.movement == UIScrollView.Movement.Vertical)
			{
				mHorizontal = false;
			}

            //拖动更新数据
            mScroll.GetComponent<UIPanel>().onClipMove      = UpdateData;
            mScroll.SetDragAmount(0, 0, false);
		}
		//把横竖排列和列数放入view中
		switch (arrangement)
		{
		case Arrangement.Horizontal:
			CalcItemMaxRow(itemDataList.Count);
			break;
		case Arrangement.Vertical:
            // Under Vertical arrangement maxPerLine fixes the rows and columns are derived.
            // Example: 10 items, maxPerLine 3 gives allCol 4; clip width 500 and cellWidth 100
            // give viewCol 5 and loadCol 6, one spare column for wrapping.
            loadRow = maxPerLine;
            allRow  = maxPerLine;
            viewRow = maxPerLine;
			allCol = Mathf.CeilToInt(itemDataList.Count / (float)loadRow);
			
			if (cellWidth > 0f)
			{
                viewCol = Mathf.CeilToInt(mPanel.baseClipRegion.z / cellWidth);
				loadCol = viewCol + 1;
			}
			
			break;
		default:
			break;
		}
		//创建Itme对象
		int itemCount = numOfRows(this);
		
		// Fewer items than a full block means the pool is just the item count.
		if (itemCount >= loadRow * loadCol) 
		{
			itemCount = loadRow * loadCol;
		}        
		for (int i = 0; i < itemCount; i++)
		{
            ListItemBase item = itemForRowAtIndexPath(this, i);
			
			itemList.Add(item);
		}
		
		allItemDatalist = itemDataList;

        yield return new WaitForFixedUpdate();
        Reposition();
        // The callback runs only after layout and the first data binding.
        if (action != null)
            action(o);
	}
    IEnumerator ClearChild()
    {
        if (itemList != null)           
            itemList.Clear();
        if (mScroll != null)
            Destroy(mScroll);
        foreach (Transform child in transform)
        {
            Destroy(child.gameObject);
        }

        yield return new WaitForEndOfFrame();
        // Setting repositionNow makes UIGrid call Reposition again on its next update.
        repositionNow = true; 
    }
	/// <summary>
	/// 创建Item对象
	/// </summary>
	/// <returns>The new item.</returns>
	/// <param name="itemTemplate">Item template.</param>
	public ListItemBase CreateNewItem(GameObject itemTemplate)
	{
		GameObject go = UnityEngine.Object.Instantiate(itemTemplate);
		//记住源Prefab的坐标和比例，由于UIGird的缘故，如果使用Transform
		//在View上显示Item时，会出现 Item对象的坐标变大，而且比例也会发生变化
		Vector3 pos = go.transform.localPosition;
		Vector3 scale = go.transform.localScale;
		// Assigning transform.parent keeps the world position, so the template's local position
		// and scale are re-applied afterwards.
		go.transform.parent = myTransform;
		go.transform.localPosition = pos;
		go.transform.localScale = scale;
		
		return go.GetComponent<ListItemBase>();
	}
	
	/// <summary>
	/// 控制Item对象的位置
    /// 超出界限开始时，移动item对象
	/// </summary>
	public override void Reposition()
	{
		//如果mInitDone为False时，由于事件没有调用Update方法
		//所以要进行初始化操作。这主要是针对最下方的Item对象的处理
		if (Application.isPlaying && !mInitDone && NGUITools.GetActive(this))
		{
			Init();
		}
		
		// With no pooled items nothing is laid out and onReposition is not raised.
		if (itemList == null || itemList.Count <= 0)
			return;
		
		if (!mInitDone) 
			Init();

        mFirstTime = true;

        var items = new List<Transform>();
        for (int i = 0; i < itemList.Count; i++)
        {
            items.Add(itemList[i].transform);
        }
        // UIGrid's ResetPosition places the pooled transforms into grid cells; UpdateData then
        // binds data to each item by where it landed.
        ResetPosition(items);        	
		
		UpdateData(mPanel);
		
		if (keepWithinPanel)
			ConstrainWithinPanel();
		
		if (onReposition != null)
			onReposition();

        mFirstTime = false;
	}
    //接受server數據刷新
    public void UpdateListData()
    {       
        mFirstTime = true;
        UpdateData(mPanel);
        mFirstTime = false;
    }
    //依照panel裏的cass值更新實際顯示item的數據
    //主要是為了開啟裁切優化讀取效能時使用
    protected void UpdateData(UIPanel panel)
    {
        //获取panel的四个角落点坐标
        var index = 0;
        // Corners are converted into grid-local space; corners 0 and 2 are opposite, so their
        // midpoint is the panel centre.
        Vector3[] arrPanelWorldCorners = mPanel.worldCorners;
        for (; index < 4; index++)
        {
            Vector3 vWorldPoint = arrPanelWorldCorners[index];
            vWorldPoint = myTransform.InverseTransformPoint(vWorldPoint);
            arrPanelWorldCorners[index] = vWorldPoint;
        }
        Vector3 vPanelCenter        = Vector3.Lerp(arrPanelWorldCorners[0], arrPanelWorldCorners[2], 0.5f);
        // Stays true while every out-of-range item can wrap; it turns false when an item sits at
        // either end of the data, and restrictWithinPanel is then switched on.
        bool IsOriginPositionFlag   = true;
        if (mHorizontal)
        {
            // Horizontal wrapping moves an item by a whole block of loadCol columns. Example:
            // cellWidth 100, loadCol 6 gives half 300 and block 600; with the centre at x 450, an
            // item at x 100 has dis -350, so it moves to 700 and takes column 7.
            float fCellWidthByHalf  = cellWidth * loadCol * 0.5f;
            float fCellWidth        = fCellWidthByHalf * 2f;
            float fPanelMinX        = arrPanelWorldCorners[0].x - cellWidth;
            float fPanelMaxX        = arrPanelWorldCorners[2].x + cellWidth;
            for (int i = 0, l = itemList.Count; i < l; i++)
            {
                //对应在列表里的数据Index
                Transform trItem    = itemList[i].transform;
                float dis           = trItem.localPosition.x - vPanelCenter.x;
                if (dis < -fCellWidthByHalf)
                {                    
                    int dataIndex   = CalcItemRowCol(trItem);
                    //越界检查
                    if (dataIndex <= allItemDatalist.Count - loadRow * loadCol)
                    {
                        Vector3 pos = trItem.localPosition;
                        pos.x += fCellWidth;
                        dis     = pos.x - vPanelCenter.x;
                        // The column after wrapping must lie within 0..allCol, otherwise the item
                        // stays put.
                        dataIndex = Mathf.RoundToInt(pos.x / cellWidth);
                        if (0 <= dataIndex && dataIndex <= allCol)
                        {
                            trItem.localPosition = pos;
                            UpdateItem(trItem);
                        }
                        else
                            IsOriginPositionFlag = false;
                    }
                    else IsOriginPositionFlag = false;
                }
                else if (dis > fCellWidthByHalf)
                {
                    //对应在列表里的数据Index
                    int dataIndex = CalcItemRowCol(trItem);
                    //越界检查
                    if (dataIndex >= loadRow * loadCol)
                    {
                        Vector3 localPosition = trItem.localPosition;
                        localPosition.x -= fCellWidth;
                        dis             = localPosition.x - vPanelCenter.x;
                        dataIndex       = Mathf.RoundToInt(localPosition.x / cellWidth);
                        if (0 <= dataIndex && dataIndex <= allCol)
                        {
                            trItem.localPosition = localPosition;
                            UpdateItem(trItem);
                        }
                        else IsOriginPositionFlag = false;
                    }
                    else IsOriginPositionFlag = false;
                }
                else UpdateItem(trItem);                

                if (loopGridView)
                {                    
                    // dis is shifted by clip offset minus grid position and compared with the
                    // panel edges widened by one cell; a pressed item keeps its state so an
                    // ongoing touch on it is not cut off.
                    dis += mPanel.clipOffset.x - myTransform.localPosition.x;
                    if ( !UICamera.IsPressed(trItem.gameObject))                    
                        NGUITools.SetActive(trItem.gameObject, dis > fPanelMinX && dis < fPanelMaxX, false);
                    //item已經超過顯示ListItem的Row總數則不再顯示
                    {
                        int dataIndex = CalcItemRowCol(trItem);
                        // Any slot whose computed index is past the end of the data is hidden
                        // regardless, which covers a short last line.
                        if (dataIndex >= allItemDatalist.Count)
                        {
                            NGUITools.SetActive(trItem.gameObject, false, false);
                        }
                    }
                }
            }
        }
        else
        {
            // Rows run down negative y, so the row is round(|y| / cellHeight); an item more than
            // half a block below the centre moves up one block, only if its index is at least the
            // pool size.
            float fCellHeightByHalf = cellHeight * loadRow * 0.5f;
            float fCellHeight       = fCellHeightByHalf * 2f;
            float fPanelMinY        = arrPanelWorldCorners[0].y - cellHeight;
            float fPanelMaxY        = arrPanelWorldCorners[2].y + cellHeight;
            for (int i = 0, l = itemList.Count; i < l; i++)
            {
                //對應在列表裏的數據Index
                Transform trItem    = itemList[i].transform;
                float dis           = trItem.localPosition.y - vPanelCenter.y;
                if (dis < -fCellHeightByHalf)
                {
                    //對應在列表裏的數據Index
                    int dataIndex   = CalcItemRowCol(trItem);
                    //越界檢查                    
                    if (dataIndex >= loadRow * loadCol)
                    {
                        Vector3 localPosition   = trItem.localPosition;
                        localPosition.y         += fCellHeight;
                        dis                     = localPosition.y - vPanelCenter.y;
                        dataIndex               = Mathf.RoundToInt(Mathf.Abs(localPosition.y / cellHeight));
                        if (0 <= dataIndex && dataIndex <= allRow)
                        {
                            trItem.localPosition = localPosition;
                            UpdateItem(trItem);
                        }
                        else
                            IsOriginPositionFlag = false;
                    }
                    else
                        IsOriginPositionFlag = false;
                }
                else if (dis > fCellHeightByHalf)
                {
                    //對應在列表裏的數據Index
                    int dataIndex = CalcItemRowCol(trItem);
                    //越界檢查                    
                    if (dataIndex <= allItemDatalist.Count - loadRow * loadCol)
                    {
                        Vector3 pos = trItem.localPosition;
                        pos.y -= fCellHeight;
                        dis = pos.y - vPanelCenter.y;
                        dataIndex = Mathf.RoundToInt(Mathf.Abs(pos.y / cellHeight));
                        if (0 <= dataIndex && dataIndex <= allRow)
                        {
                            trItem.localPosition = pos;
                            UpdateItem(trItem);
                        }
                        else
                            IsOriginPositionFlag = false;
                    }
                    else
                        IsOriginPositionFlag = false;
                }
                else
                    UpdateItem(trItem);
                if (loopGridView)
                {
                    dis += mPanel.clipOffset.y - myTransform.localPosition.y;
                    if(!UICamera.IsPressed(trItem.gameObject))
                    {
                        // An item just outside the top or bottom edge, by less than half a cell,
                        // is still shown.
                        if(dis < fPanelMinY && Mathf.Abs(fPanelMinY-dis) < cellHeight * 0.5f)
                        {
                            //單獨處理底部的最後一筆,讓最底部的最後一筆數據可顯示,否則會被裁掉
                            NGUITools.SetActive(trItem.gameObject, true, true);
                        }
                        else if(dis > fPanelMaxY && Mathf.Abs(fPanelMaxY-dis) < cellHeight * 0.5f)
                        {
                            NGUITools.SetActive(trItem.gameObject, true, true);
                        }
                        else
                        {
                            NGUITools.SetActive(trItem.gameObject, dis > fPanelMinY && dis < fPanelMaxY, false);
                        }
                    }
                    //item已經超過顯示ListItem的Row總數則不再顯示
                    {
                        int dataIndex = CalcItemRowCol(trItem);
                        if (dataIndex >= allItemDatalist.Count)
                        {
                            NGUITools.SetActive(trItem.gameObject, false, false);
                        }
                    }
                }
            }
        }
        // Content is held inside the panel only when some item could not wrap, that is at the ends
        // of the data.
        mScroll.restrictWithinPanel = !IsOriginPositionFlag;
    }

    /// <summary>
    /// 更新每一项数据    
    /// </summary>
    /// <param name="item">Item.</param>
    protected void UpdateItem(Transform item)
    {
        // Out-of-range slots keep their previous data; they are hidden by UpdateData instead.
        int dataIndex               = CalcItemRowCol(item);
        var comp                    = item.GetComponent<ListItemBase>();
        if (dataIndex < allItemDatalist.Count && dataIndex >= 0)            
        {
            // The item's GameObject name and ItemIndex are set to the data index; MoveToIndex
            // reads ItemIndex.
            comp.name               = dataIndex.ToString();
            comp.ItemIndex          = dataIndex;
            comp.SetItemCellData(allItemDatalist[dataIndex], superManager);                            
        }
    }

    //如果sever中數據長度有變化則調用這裏更新item數據
    public void UpdateList(List<object> list)
    {
        // Sizes with CalcItemMaxRow whatever the arrangement, adds any missing pool items and
        // rebinds without relaying out; a shorter list removes no items, and UpdateData hides the
        // surplus ones.
        CalcItemMaxRow(list.Count);
        CalcItemCount(list);
        UpdateListData();
    }

    
	/// <summary>
    /// 计算item数量
	/// </summary>
	/// <param name="list">List.</param>
	private void CalcItemCount(List<object> list)
	{
		int itemCount = numOfRows(this);
		if (itemCount >= loadRow * loadCol) 
		{
			itemCount = loadRow * loadCol;
		}
		// Only slots beyond the current pool are created, each placed at column 0, row i, so its
		// data index follows from that position.
		for (int i = itemList.Count; i < itemCount; i++)
		{
			ListItemBase item = itemForRowAtIndexPath(this, i);
			item.transform.localPosition = new Vector3(0f, i * -cellHeight);
			itemList.Add(item);
		}

		allItemDatalist = list;
	}
    /// <summary>
    /// 计算行数
    /// </summary>
    /// <param name="itemCount">总共数据列表数量.</param>
	private void CalcItemMaxRow(int itemCount)
	{
        // Example: 10 items with maxPerLine 3 give allRow 4; clip height 500 and cellHeight 100
        // give viewRow 5 and loadRow 6, a pool of 18 before the numOfRows cap.
        loadCol = maxPerLine;
		allCol = maxPerLine;
        viewCol = maxPerLine;
		allRow = Mathf.CeilToInt(itemCount / (float)loadCol);
		
		if (cellHeight > 0f)
		{
            viewRow = Mathf.CeilToInt(mPanel.baseClipRegion.w / cellHeight);
			loadRow = viewRow + 1;
		}
	}
	
	/// <summary>
    /// 通过localPosition计算行列数
	/// </summary>
	/// <returns>The item row col.</returns>
	/// <param name="item">数据列表位置.</param>
	private int CalcItemRowCol(Transform item)
	{
		return CalcItemRowCol(item.localPosition);
	}

    /// <summary>
    /// 通过Localpostion计算行列数
    /// </summary>
    /// <returns>The item row col.</returns>
    /// <param name="localPos">Local position.</param>
    private int CalcItemRowCol(Vector3 localPos)
    {
        int dataRankIndex = 0;
        int curRow = 0;
        int curCol = 0;
        // A zero cell size leaves that axis at 0 instead of dividing by zero.
        if (Mathf.Abs(cellHeight) > 0f)
        {
            curRow = Mathf.RoundToInt(Mathf.Abs(localPos.y / cellHeight));
        }
        if (Mathf.Abs(cellWidth) > 0f)
        {
            curCol = Mathf.RoundToInt(Mathf.Abs(localPos.x / cellWidth));
        }
        switch (arrangement)
        {
            // Example: allCol 3, 100x100 cells, item at (200, -300) gives row 3, col 2, index 11;
            // Vertical arrangement uses col * allRow + row; other arrangements give 0.
            case Arrangement.Horizontal:
                dataRankIndex = curRow * allCol + curCol;
                break;
            case Arrangement.Vertical:
                dataRankIndex = curCol * allRow + curRow;
                break;
            default:
                break;
        }
        return dataRankIndex;
    }
	
	public void MoveToIndex(int destIndex)
	{
		// destIndex equal to Count is accepted; nothing moves when all data fits in the pool.
		if (itemList == null || destIndex < 0 || destIndex > allItemDatalist.Count)
			return;
		if (allItemDatalist.Count < loadRow * loadCol) 
			return;
		
		int index = 0;
		int minIndex = int.MaxValue;
		int maxIndex = -1;
		// Only active items count, so hidden surplus slots do not skew the range.
		for (int i = 0; i < itemList.Count; i++) 
		{
			if (itemList[i].gameObject.activeInHierarchy)
			{
				index = itemList[i].ItemIndex;
				if (minIndex > index)
				{
					minIndex = index;
				}
				if (maxIndex < index)
				{
					maxIndex = index;
				}
			}
		}
		// Half the visible cells; viewRow 5 and viewCol 3 give floor(7.5) = 7.
		int dataRankIndex = (int)Mathf.Floor(viewRow * viewCol * 0.5f);
		//目标索引比中间索引小时,从0开始推列
		if (destIndex - dataRankIndex < dataRankIndex)
		{
			// A target below twice that half steps back to index 0, then returns the scroll view
			// to scrollSrcPos.
			for (int i = minIndex; i >= 0; i--) 
			{
				RankMoveMinTo(i);
			}
			
            mScroll.MoveRelative(scrollSrcPos - mScroll.transform.localPosition);
            UpdateListData();
			return;
		}
		//目标索引比最大索引大时
		if (destIndex + dataRankIndex > allItemDatalist.Count)
		{
			// Near the end, returns if the target is already covered, otherwise steps up to Count.
			if (minIndex + loadRow * loadCol > destIndex && destIndex + viewRow * viewCol > maxIndex)
			{
				return;
			}
			for (int i = maxIndex; i < allItemDatalist.Count + 1; i++) 
			{
				RankMoveMaxTo(i);
			}
		}
		else if (destIndex >= maxIndex)
		{
			// Steps one index at a time with UpdateListData after each; UpdateData wraps an item
			// by at most one block per call, so single steps keep the pool in step with the
			// scroll.
			for (int i = maxIndex; i < destIndex + dataRankIndex; i++) 
			{
				RankMoveMaxTo(i);
			}
		}
		else if (destIndex <= minIndex)
		{
			for (int i = minIndex; i >= destIndex - dataRankIndex; i--) 
			{
				RankMoveMinTo(i);
			}
		}
	}
	
	/// <summary>
	/// Moves the scroll view by the gap between the target and the smallest visible index, one cell
	/// per index. Example: vertical, cellHeight 100, smallest visible 12, target 10 gives toPos -2
	/// and a move of (0, -200).
	/// </summary>
	private void RankMoveMinTo(int destIndex)
	{
		Vector3 scrollPos = Vector3.zero;
		int minIndex = 999999;
		int index = 0;
		for (int i = 0; i < itemList.Count; i++) 
		{
			if (itemList[i].gameObject.activeInHierarchy)
			{
				index = itemList[i].ItemIndex;
				if (minIndex > index)
				{
					minIndex = index;
				}
			}
		}
		//起始点和结束点相差的Index 
		int toPos = destIndex - minIndex;
		
		if (mHorizontal)
		{
			scrollPos = new Vector3(-cellWidth * toPos, 0, 0);
		}
		else
		{
			scrollPos = new Vector3(0, cellHeight * toPos, 0);
		}
		mScroll.MoveRelative(scrollPos);
        UpdateListData();
	}
	
	private void RankMoveMaxTo(int destIndex)
	{
		Vector3 scrollPos = Vector3.zero;
		// Starting at 0 means that with no active items toPos equals destIndex.
		int maxIndex = 0;
		int index = 0;
		for (int i = 0; i < itemList.Count; i++) 
		{
			if (itemList[i].gameObject.activeInHierarchy)
			{
				index = itemList[i].ItemIndex;
				if (maxIndex < index)
				{
					maxIndex = index;
				}
			}
		}
		//起始点和结束点相差的Index 
		int toPos = destIndex - maxIndex;
		if (mHorizontal) 
		{
			scrollPos = new Vector3(-cellWidth * toPos, 0, 0);
		}
		else
		{
			scrollPos = new Vector3(0, cellHeight * toPos, 0);
		}
		
		mScroll.MoveRelative(scrollPos);
        UpdateListData();
	}
}
