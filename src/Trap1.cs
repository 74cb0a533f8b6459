/*
 * Builds a trap from the block width and half the screen height. It has an upper piece of random
 * length, a lower piece 100 high, and two vertical bars. Each bar is split into top and bottom
 * segments around a random point, leaving an opening. Each image and its collider get the same
 * size, so what is drawn matches what blocks the player.
 */
using UnityEngine;

public class Trap1 : MapBlock
{
    [Header("上面陷阱")]
    public GameObject UpTrap;
    [Header("下面陷阱")]
    public GameObject DownTrap;
    [Header("UpLeftTop")]
    public GameObject UpLeftTop;
    public BoxCollider2D UpLeftTopBox;

    [Header("UpLeftBottom")]
    public GameObject UpLeftBottom;
    public BoxCollider2D UpLeftBottomBox;

    [Header("UpRightTop")]
    public GameObject UpRightTop;
    public BoxCollider2D UpRightTopBox;

    [Header("UpRightBottom")]
    public GameObject UpRightBottom;
    public BoxCollider2D UpRightBottomBox;

    [Header("UpDown")]
    public BoxCollider2D UpDownBox;

    [Header("DownLeft")]
    public BoxCollider2D DownLeftBox;
    [Header("DownRight")]
    public BoxCollider2D DownRightBox;
    [Header("DownDown")]
    public BoxCollider2D DownDownBox;

    public override void SetSize(float size, float H = 200.0f)
    {
        //上面陷阱长度
        float UpLength = UnityEngine.Random.Range(size * 0.3f, size * 0.7f);
        //屏幕高度的一半
        float VBorderPosiY = Game.Instance.ScreenHeight / 2.0f;
        //下面陷阱长度
        float DownLength = size;
        float DownHeight = 100;
        //设置画布大小
        GetComponent<RectTransform>().sizeDelta = new Vector2(size, VBorderPosiY+100);
        //上面陷阱
        UpTrap.GetComponent<RectTransform>().sizeDelta = new Vector2(UpLength, VBorderPosiY);
        //下面陷阱
        DownTrap.GetComponent<RectTransform>().sizeDelta = new Vector2(DownLength, DownHeight);
        //平衡柱高度和位置
        float Balance_BoardHeight = Game.Instance.ScreenHeight / 2.0f;
        // The left bar's segments sum to half the screen height minus 50, which leaves a 50-unit
        // opening. With ScreenHeight 800 and a = 150, the segments are 200 and 150.
        float a = UnityEngine.Random.Range(50, Balance_BoardHeight - 50);
        float UpLeftTopHeight = Balance_BoardHeight - a - 50;
        float UpLeftBottomHeight = a;
        UpLeftTop.GetComponent<RectTransform>().sizeDelta = new Vector2(5, UpLeftTopHeight);
        UpLeftTopBox.size = new Vector2(5, UpLeftTopHeight);
        // The negative offset makes the top segment's box extend downward from its origin, and the
        // bottom segment's positive offset makes its box extend upward.
        UpLeftTopBox.offset = new Vector2(0, -UpLeftTopHeight / 2);

        UpLeftBottom.GetComponent<RectTransform>().sizeDelta = new Vector2(5, UpLeftBottomHeight);
        UpLeftBottomBox.size = new Vector2(5, UpLeftBottomHeight);
        UpLeftBottomBox.offset = new Vector2(0, UpLeftBottomHeight / 2);

        //右边U边柱距离
        float b = UnityEngine.Random.Range(50, Balance_BoardHeight - 100);
        //上面高度   下面高度
        float UpRightTopHeight = Balance_BoardHeight - b - 50;
        // The right bar draws b only up to half height minus 100, so its top segment is at least
        // 50 long. With half height 400 and b = 300, the segments are 50 and 300.
        float UpRightBottomHeight = b;
        //设置上面高度 偏移坐标
        UpRightTop.GetComponent<RectTransform>().sizeDelta = new Vector2(5, UpRightTopHeight);
        UpRightTopBox.size = new Vector2(5, UpRightTopHeight);
        UpRightTopBox.offset = new Vector2(0, -UpRightTopHeight / 2);
        //设置下面高度 偏移坐标
        UpRightBottom.GetComponent<RectTransform>().sizeDelta = new Vector2(5, UpRightBottomHeight);
        UpRightBottomBox.size = new Vector2(5, UpRightBottomHeight);
        UpRightBottomBox.offset = new Vector2(0, UpRightBottomHeight / 2);



        //设置边框大小
        //上一个边框   X轴向量长度等   y轴向量10
        UpDownBox.size = new Vector2(UpLength, 10);
        //左边边框  x轴向量长度10        y轴向量等于DownHeight
        DownLeftBox.size = new Vector2(10, DownHeight);
        //右边边框  x轴向量长度10        y轴向量等于DownHeight
        DownRightBox.size = new Vector2(10, DownHeight);
        //下边边框  x轴向量长度等DownLength        y轴向量长度等10
        DownDownBox.size = new Vector2(DownLength, 10);
    }

    public override string GetName()
    {
        return "Trap1";
    }
}
