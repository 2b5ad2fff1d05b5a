/*
 * A titled group in the game record review. InitialPrefab must be called first to set the row
 * prefab and the starting height; each AddChild then adds one row and grows the height by 50.
 * Reposition lays out the grid and sizes the click collider and widget to the current height.
 */
using UnityEngine;

public class GRReviewGroup : MonoBehaviour
{
    public UILabel LabTitle;
    public UISprite SprDayFlag;
    public UIGrid Grid;

    public BoxCollider BoxEvent;
    public UIWidget WidgetEvent;

    float _height;
    public float Height { get { return _height; } }

    GameObject _prefab;

    public void InitialPrefab(GameObject prefab)
    {
        _prefab = prefab;
        // The starting height is the grid's distance below the group origin. Example: a grid at y
        // = -80 gives 80, and two AddChild calls raise it to 180.
        _height = Mathf.Abs(Grid.transform.localPosition.y);
    }

    public GRReviewGroupItem AddChild()
    {
        GameObject go = NGUITools.AddChild(Grid.gameObject, _prefab);
        GRReviewGroupItem item = go.GetComponent<GRReviewGroupItem>();
        _height += 50;
        return item;
    }

    public void Reposition()
    {
        Grid.Reposition();
        BoxEvent.size = new Vector3(BoxEvent.size.x, Height);
        // Centring at -Height/2 makes the box span from the group's top down to its full height.
        BoxEvent.center = new Vector3(0f, -Height / 2f);
        WidgetEvent.height = (int)Height;
        WidgetEvent.width = (int)BoxEvent.size.x;
    }
}
