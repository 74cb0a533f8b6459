/*
 * Picks which obstacle to spawn next. Create returns an entry of the Obs list, chosen at random.
 * In story mode the allowed indices come from a table keyed on the distance Game reports, so the
 * mix of obstacles shifts as the run gets longer. In endless mode any index below Base's unlock
 * index minus two may be drawn. Every index the table or the unlock level can produce must exist
 * in Obs for the lookup to succeed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ObstacleScript : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the instance that woke last, and other scripts reach the spawner through
    /// this static.
    /// </summary>
    public static ObstacleScript Instance;
    [Header("添加容器")]
    public GameObject ObsContainer;

    [Header("障碍物体")]
    public List<GameObject> Obs;

    void Awake()
    {
        Instance = this;
    }

    public GameObject Create()
    {

        // Holds the candidate indices into Obs for the current distance band, and one of them is
        // drawn with equal odds below.
        ArrayList list = new ArrayList();
        //根据前行的距离 设置列表从长度 增加难度
        int Rand = 0;
        if (Base.Instance.GameMode == Base.Story)
        {

            long Distance = Game.Instance.GetGameDistance();

            // Bands are tested in ascending order and the first upper bound at or above the
            // distance wins. For example, Distance 1200 fails the 1095 test and matches 1460,
            // which gives candidates 0 and 1.
            if (Distance <= 1095) {
                list.Add(0);
            } else if (Distance <= 1460)
            {
                list.Add(0);
                list.Add(1);
            } else if (Distance <= 2190)
            {
                list.Add(0);
                list.Add(1);
                list.Add(2);
            }
            else if (Distance <= 2555)
            {
                list.Add(0);
                list.Add(1);
                list.Add(2);
                list.Add(3);
            }
            else if (Distance <= 2920)
            {
                list.Add(2);
                list.Add(3);
                list.Add(4);
            }
            else if (Distance <= 4380)
            {
                list.Add(3);
                list.Add(4);
                list.Add(5);
            }
            else if (Distance <= 4745)
            {
                list.Add(4);
                list.Add(5);
                list.Add(6);
            }
            else if (Distance <= 5110)
            {
                list.Add(4);
                list.Add(5);
                list.Add(6);
                list.Add(7);
            }
            else if (Distance <= 5475)
            {
                list.Add(4);
                list.Add(6);
                list.Add(8);
            }
            else if (Distance <= 5840)
            {
                list.Add(6);
                list.Add(8);
                list.Add(9);
            }
            else if (Distance <= 6205)
            {
                list.Add(6);
                list.Add(10);
            }
            else if (Distance <= 6570)
            {
                list.Add(11);
                list.Add(12);
            }
            else if (Distance <= 6935)
            {
                list.Add(11);
                list.Add(12);
                list.Add(13);
            }
            else if (Distance <= 7300)
            {
                list.Add(12);
                list.Add(13);
                list.Add(14);
            }
            else if (Distance <= 7665)
            {
                // A band with a single candidate always yields the same obstacle, here index 14.
                list.Add(14);
            }
            else if (Distance <= 8030)
            {
                list.Add(15);
                list.Add(16);
            }
            else if (Distance <= 8395)
            {
                list.Add(16);
                list.Add(17);
            }
            else if (Distance <= 8760)
            {
                list.Add(17);
            }
            else if (Distance <= 9125)
            {
                list.Add(17);
                list.Add(18);
            }
            else if (Distance <= 9490)
            {
                list.Add(17);
                list.Add(18);
                list.Add(19);
            }
            else if (Distance <= 9855)
            {
                list.Add(19);
                list.Add(20);
                list.Add(21);
            }
            else if (Distance <= 10220)
            {
                list.Add(19);
                list.Add(20);
                list.Add(21);
            }
            else if (Distance <= 10950)
            {
                list.Add(19);
                list.Add(20);
                list.Add(21);
                list.Add(22);
            }
            else if (Distance <= 12775)
            {
                list.Add(19);
                list.Add(20);
                list.Add(21);
                list.Add(23);
            }
            else if (Distance <= 14600)
            {
                list.Add(20);
                list.Add(21);
                list.Add(24);
            }
            else if (Distance <= 16425)
            {
                list.Add(24);
                list.Add(25);
            }
            else if (Distance <= 18250)
            {
                list.Add(24);
                list.Add(25);
                list.Add(26);
            }
            else if (Distance <= 21900)
            {
                list.Add(24);
                list.Add(25);
                list.Add(27);
            }
            else if (Distance <= 25550)
            {
                list.Add(24);
                list.Add(25);
                list.Add(27);
                list.Add(28);
            }
            else if (Distance <= 29200)
            {
                list.Add(29);
            }

            // Random.Range with int arguments excludes max, so Randindex runs from 0 to list.Count
            // - 1. With the three candidates 3, 4 and 5, each has a one-in-three chance.
            int min = 0;
            int max = list.Count;
            int Randindex = UnityEngine.Random.Range(min, max);
            // ArrayList stores boxed objects, so the entry is cast back to int before it is used
            // to index Obs.
            Rand = (int)list[Randindex];
        }
        else
        {
            int min = 0;
            // Because the upper bound is exclusive, only indices 0 through GetUnlockIndex() - 3
            // can be drawn. An unlock index of 10 allows Obs[0] to Obs[7].
            int max = Base.Instance.GetUnlockIndex()-2;
            print("无尽模式下:"+max);
            Rand = UnityEngine.Random.Range(min, max);
        }

        return Obs[Rand];
    }
}
