/*
 * Reports the first lingering contact from an object tagged Role to Game, once per instance. A
 * solid collision with it is reported every time.
 */
using UnityEngine;

//进过太慢了 
public class Boundary : MonoBehaviour
{
    //是否触发
    private bool IsStay;
    //是否碰撞了
    private bool IsCollison;
    private void OnTriggerStay2D(Collider2D collision)
    {
        if (IsStay)
        {
            return;
        }

        if (collision.tag == "Role")
        {
            IsStay = true;
            Game.Instance.RoleTriggerBoundary();
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Role")
        {
            Game.Instance.RoleCollisionBoundary(-1);
        }
    }
}
