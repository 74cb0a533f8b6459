/*
 * Marks a collectible as taken on the first Collect call and hands the object to Game 0.2 seconds
 * later. Init clears the flag so it can be collected again.
 */
using UnityEngine;

public class Brush : MonoBehaviour
{
    //是否采集
    private bool IsCollect;
    private int count;
    public void Init()
    {
        IsCollect = false;
        count = 0;
    }

    //采集物品
    public void Collect()
    {
        if (IsCollect)
        {
            return;
        }
        count++;
        IsCollect = true;
        Invoke("CollectSelf", 0.2f);
    }

    void CollectSelf()
    {
        Game.Instance.CollectBursh(gameObject);
    }
    /// <summary>
    /// 是否已经采集
    /// </summary>
    public bool GetCollectState()
    {
        return IsCollect;
    }
}
