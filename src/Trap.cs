/*
 * Pit block whose width follows the requested size while its height stays 100. The bottom border's
 * image and collider are stretched to the same width and kept five units thick.
 */
using UnityEngine;

public class Trap : MapBlock
{
    [Header("左边框")]
    public GameObject LeftBorder;
    [Header("右边框")]
    public GameObject RightBorder;
    [Header("底部边框")]
    public GameObject DownBorder;

    public override void SetSize(float size,float H=100.0f){
        print("陷阱"+H);
        GetComponent<RectTransform>().sizeDelta = new Vector2(size,100);
        //设置边框大小
        DownBorder.GetComponent<RectTransform>().sizeDelta = new Vector2(size, 5);
        DownBorder.GetComponent<BoxCollider2D>().size = new Vector2(size, 5);
    }


    public override string GetName(){
        return "Trap";
    }
}
