/*
 * Holds one page of interaction items in a grid. SetContent stores the index and prefab first,
 * because EventGetItem reads the prefab. Utilities.SetListData then matches _listItems to the
 * list, with EventGetItem spawning rows and EventSetData filling them, and the grid is
 * repositioned afterwards.
 */
using System.Collections.Generic;
using UnityEngine;
public class InteractActionGroup : MonoBehaviour
{
    public UIGrid Grid;
    private GameObject _prefabItem;
    private List<InteractActionItem> _listItems = new List<InteractActionItem>();

    public int Index { get; private set; }
    public void SetContent(int index, List<InteractPrototype> list, GameObject prefab)
    {
        Index = index;
        _prefabItem = prefab;
        Utilities.SetListData(_listItems, list, EventGetItem, EventSetData);
        Grid.Reposition();
    }
    
    private InteractActionItem EventGetItem()
    {
        GameObject obj = NGUITools.AddChild(Grid.gameObject, _prefabItem);
        return obj.GetComponent<InteractActionItem>();
    }

    private void EventSetData(InteractActionItem arg1, InteractPrototype arg2)
    {
        arg1.SetItemData(arg2);
    }
}
