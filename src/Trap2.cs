/*
 * Pillar trap spanning half the screen height: a lower pillar starts at the block's origin and an
 * upper pillar is placed above it. A 50-unit gap sits between them at a random height. SetSize
 * gives the pillar images and their colliders matching sizes together.
 */
using UnityEngine;

public class Trap2 : MapBlock
{
    [Header("上面柱子")]
    public GameObject UpTrap;
    [Header("下面柱子")]
    public GameObject DownTrap;
    [Header("上面柱子碰撞体")]
    public BoxCollider2D UpBox;
    [Header("下面柱子碰撞体")]
    public BoxCollider2D DownBox;

    [Header("UpLeft")]
    public BoxCollider2D UpLeftBox;
    [Header("UpRight")]
    public BoxCollider2D UpRightBox;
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

        float UpWidth = size;
        //屏幕高度的一半
        float Height = Game.Instance.ScreenHeight/2.0f;
        float DownWidth = size;
        //下面柱子高度
        float UpHeight = UnityEngine.Random.Range(50, Height - 50);
        //上面柱子高度
        float DownHeight = Height - UpHeight;
        //边框Height
        float Border = UpHeight - 50;

        //上面柱子 下面柱子的 基础高度
        GetComponent<RectTransform>().sizeDelta = new Vector2(size, Height);



        //修改柱子的高度
        UpTrap.GetComponent<RectTransform>().sizeDelta = new Vector2(UpWidth, DownHeight);
        //设置图片高度
        UpTrap.transform.GetComponent<RectTransform>().localPosition = new Vector2(UpTrap.transform.GetComponent<RectTransform>().localPosition.x, UpHeight);

        // For example, with ScreenHeight 800, Height is 400 and UpHeight 150 gives an upper pillar
        // 250 high placed at y 150. The lower pillar is 100 high at y 0 and ends 50 below the
        // upper one's position.
        DownTrap.GetComponent<RectTransform>().sizeDelta = new Vector2(DownWidth, Border);
        //设置图片高度
        DownTrap.transform.GetComponent<RectTransform>().localPosition = new Vector2(DownTrap.transform.GetComponent<RectTransform>().localPosition.x, 0);

        //设置边框相关的信息
        UpBox.size = new Vector2(UpWidth, DownHeight);
        // An offset of half the height makes each box extend upward from its object's origin by
        // the pillar's height.
        UpBox.offset = new Vector2(0, DownHeight / 2);
        //设置陷阱高度
        DownBox.size = new Vector2(DownWidth, Border);
        DownBox.offset = new Vector2(0, Border / 2);
    }

    public override string GetName()
    {
        return "Trap2";
    }
}
