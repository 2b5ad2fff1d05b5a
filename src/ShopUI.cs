/*
 * Shop screen that loads the group, item and title prefabs and then builds its content from
 * ShopModule. Each dictionary entry becomes one ShopGroup named after its key and filled with that
 * entry's items. The table is repositioned once after all groups are added.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShopUI : MonoBehaviour
{
    public UITable Table;
    public UIScrollView View;

    ShopModule _sm;
    GameObject _prefabGroup;
    GameObject _prefabItem;
    void Start()
    {
        GameObject prefabItemTitle = ResourcesManager.Instance.ResourcesLoad("Prefabs/UI/Control/RoleInfoItem") as GameObject;
        _prefabGroup = ResourcesManager.Instance.ResourcesLoad("Prefabs/UI/Control/ShopGroup") as GameObject;
        _prefabItem = ResourcesManager.Instance.ResourcesLoad("Prefabs/UI/Control/ShopGroupItem") as GameObject;

        // The title prefab is added as a child of this object, not of the table.
        NGUITools.AddChild(gameObject, prefabItemTitle);

        Initial();
    }

    void Initial()
    {
        _sm = ModuleManager.Instance.GetModule<ShopModule>();
        // If ShopModule is not found, no groups are built and the screen stays empty.
        if (_sm != null)
        {
            Dictionary<int, List<ShopData>> data = _sm.GetAllData();
            
            foreach (var item in data)
            {
                GameObject obj = NGUITools.AddChild(Table.gameObject, _prefabGroup);
                ShopGroup sg = obj.GetComponent<ShopGroup>();
                sg.SetItemData(item.Value, _prefabItem);
                obj.name = item.Key.ToString();
            }
            Table.Reposition();
        }
    }

}
