/*
 * Base for grid cells: holds the bound data and index, and maps position, visibility and size onto
 * this object's transform, active state and NGUI widget bounds.
 */
using UnityEngine;

public class ListItemBase : MonoBehaviour, IListItem
{
    public virtual object Data
    {
        get;
        set;
    }

    public virtual int ItemIndex
    {
        get;
        set;
    }

    public virtual Vector3 Position
    {
        get
        {
            return transform.localPosition;
        }
        set
        {
            transform.localPosition = value;
        }
    }

    public virtual bool Visible
    {
        get
        {
            // Reads the hierarchy state, so it can still be false after setting true while a
            // parent is inactive.
            return gameObject.activeInHierarchy;
        }
        set
        {
            gameObject.SetActive(value);
        }
    }

    public virtual float Width
    {
        get
        {
           // The bounds are recomputed from all child widgets on each read.
           var bound = NGUIMath.CalculateRelativeWidgetBounds(gameObject.transform, gameObject.transform);
           return bound.size.x;
        }
    }


    public virtual float Height
    {
        get
        {
            var bound = NGUIMath.CalculateRelativeWidgetBounds(gameObject.transform, gameObject.transform);
            return bound.size.y;
        }
    }

    public virtual void SetItemCellData(object data, Component manager = null)
    {
        Data = data;
    }
}
