/*
 * Bundles a touch handler with its button and three arguments so DoClose can invoke it later.
 */
using UnityEngine;

public class ButtonCloseData
{
    public ButtonScript obj;
    public object args;
    public object param1;
    public object param2;
    public OnTouchButtonHandler closeButtonFun;
    public void DoClose()
    {
        closeButtonFun(obj, args, param1, param2);
    }
    
    
}
