/*
 * Map block that an invincible Role removes by touching it: the contact is reported to Game and
 * the block deactivates itself, and resizing is ignored.
 */
using UnityEngine;

public class Obstacle : MapBlock
{
    public override void SetSize(float size, float H)
    {
        return;
    }

    public override string GetName()
    {
        return "Obstacle";
    }

    void OnCollisionStay2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Role"&& collision.gameObject.GetComponent<Role>().GetInvincible())
        {
            Game.Instance.GetObstacle();
            gameObject.SetActive(false);
        }
    }
}
