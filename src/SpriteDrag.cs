/*
 * Drags an object across a horizontal plane at its starting height. BeginDrag records the starting
 * position and the screen-space offset between the object and the mouse. Each Draging call casts a
 * ray from the main camera through the offset mouse point, moves the object to where the ray meets
 * that height and sets bDrag. EndDrag clears the flag, and BeginDrag must run first.
 */
using UnityEngine;

public class SpriteDrag : MonoBehaviour {
    public bool bDrag;

    #region 物体拖动相关
    //物体开始拖动摄屏幕的位置
    private Vector3 oringePosition;
    //物体原始位置转化为屏幕坐标
    private Vector3 oringeScreenPoint;
    //实际拖动的物体屏幕坐标
    private Vector3 oringeInputPosition;
    //鼠标现在在屏幕上的位置
    private Vector3 oringeInputScreenPoint;
    //鼠标物体拖动的点的偏移量
    private Vector3 offset;

    #endregion
    void Start () {
        bDrag = false;
	}

    public void BeginDrag()
    {
      
        //获取物体原来的位置
        oringePosition = this.transform.position;

        //转化为屏幕坐标
        oringeScreenPoint = Camera.main.WorldToScreenPoint(oringePosition);

        //更具鼠标的实际位置
        oringeInputScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, oringeScreenPoint.z);
        //将鼠标屏幕坐标转化为世界坐标
        oringeInputPosition = Camera.main.ScreenToWorldPoint(oringeInputScreenPoint);

        //计算鼠标拖动的点和物体点之间的偏移量
        offset = oringeScreenPoint - oringeInputScreenPoint;
    }

    public void Draging()
    {
        //物体开始拖动了
        bDrag = true;

        Vector3 targetScreenPoint;
        targetScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, oringeScreenPoint.z);
        //被拖动物体的转化为的目标屏幕坐标
        Vector3 targetScreenPosition = targetScreenPoint + offset;

        Vector3 Vtarget = Camera.main.ScreenToWorldPoint(targetScreenPosition);
        Vector3 VmousePos = Vtarget - Camera.main.transform.position;
        VmousePos.Normalize();
        // d is the distance along the normalised ray that reaches the starting height. For
        // example, with the camera at y 10, the object at y 0 and a ray y of -0.5, d = 20.
        float d = (oringePosition.y - Camera.main.transform.position.y) / VmousePos.y;

        // Continuing that example, a ray x of 0.6 puts the object 12 units along x from the
        // camera.
        float getx = Camera.main.transform.position.x + VmousePos.x * d;
        float getz = Camera.main.transform.position.z + VmousePos.z * d;
        
        //将目标位置的屏幕坐标转化为世界坐标
        this.transform.position = new Vector3(getx, oringePosition.y, getz);
    }

    public void EndDrag()
    {
        bDrag = false;
    }

}
