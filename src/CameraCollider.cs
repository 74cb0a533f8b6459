/*
 * Adds three trigger walls around the camera view (left, right and bottom) and ends the game when
 * an object tagged Role enters one. The viewport point (1.2, 1.2) gives their half-extents in
 * world units, placing them just outside the view when this object and the camera sit at the world
 * origin.
 */
using UnityEngine;

//相机边缘监视器
public class CameraCollider : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        //先取视图的范围
        Vector2 CameraPoint = Camera.main.ViewportToWorldPoint(new Vector2(1.2f, 1.2f));
        float CameraX = CameraPoint.x;//镜头世界坐标的格子数==横着
        float CameraY = CameraPoint.y;   //竖着

        //总的范围
        float xmax = CameraPoint.x*2;
        float ymax = CameraPoint.y*2;

        //创建一个长方形的碰撞器
        BoxCollider2D boxcollider = gameObject.AddComponent<BoxCollider2D>();
        // The side walls are ymax + 2 tall at offset y 1, so they reach from -CameraY up to
        // CameraY + 2.
        boxcollider.size = new Vector2(1, ymax+2);
        boxcollider.offset = new Vector2(-CameraX, 1);
        boxcollider.isTrigger = true;

        //创建右边的
        BoxCollider2D coordinateRigt = gameObject.AddComponent<BoxCollider2D>();
        coordinateRigt.size = new Vector2(1, ymax+2);
        coordinateRigt.offset = new Vector2(CameraX, 1);
        coordinateRigt.isTrigger = true;

        //下面的
        BoxCollider2D coordinateButtom = gameObject.AddComponent<BoxCollider2D>();
        coordinateButtom.size = new Vector2(xmax, 1);
        coordinateButtom.offset = new Vector2(0, -CameraY);
        coordinateButtom.isTrigger = true;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Role")
        {
            print("玩家掉出外面了");
            Game.Instance.GameOver();
        }
    }
}
