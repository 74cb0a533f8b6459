/*
 * Ends the game when a collider tagged "Role" enters this 2D trigger.
 */
using UnityEngine;

public class Eraser : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Role")
        {
            print("游戏结束");
            Game.Instance.GameOver();
        }
    }
}
