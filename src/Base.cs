/*
 * Keeps the player's saved progress in a scene-level singleton: an ordered list of doodles with
 * names, unlock distances and sprites, best distances for the story and endless modes, revives,
 * star currency, a guide flag and three timed upgrades. Start resets the upgrades to their
 * defaults, then InitData loads everything from PlayerPrefs and raises an upgrade to its maximum
 * only while its saved expiry is still ahead. Doodles unlock strictly in array order, one step per
 * IsUnlockDistance call that meets the next threshold. Times are whole Unix seconds from
 * GetNowTime; each Add method moves an expiry forward, and the matching IsCancel method reverts
 * the value once that time has passed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Base : MonoBehaviour
{
    //---------------
    //涂鸦
    //按顺序来
    private string[] DoodlingSpiteStr = new string[]
     {
        "Doodling_Heart",
        "Doodling_Star",
        "Doodling_0",
        "Doodling_1",
        "Doodling_2",
        "Doodling_3",
        "Doodling_4",
        "Doodling_5",
        "Doodling_6",
        "Doodling_7",
        "Doodling_8",
        "Doodling_9",
        "Doodling_10",
        "Doodling_11",
        "Doodling_12",
        "Doodling_13",
        "Doodling_14",
        "Doodling_15",
        "Doodling_16",
        "Doodling_17",
        "Doodling_18",
        "Doodling_19",
        "Doodling_20",
        "Doodling_21",
        "Doodling_22",
        "Doodling_23",
        "Doodling_24",
        "Doodling_25",
        "Doodling_26",
        "Doodling_27",
        "Doodling_28",
        "Doodling_29"
     };
    //解锁的序号
    private int UnlockDoodlingIndex = 2;
    /// <summary>
    /// Display names are keyed by the same strings as DoodlingSpiteStr; GetDoodlingName throws
    /// KeyNotFoundException for any other key.
    /// </summary>
    private Dictionary<string, string> DoolingName = new Dictionary<string, string>()
    {
        {"Doodling_Heart","爱心" },
        {"Doodling_Star","五角星" },
        {"Doodling_0","黑夜" },
        {"Doodling_1","打针" },
        {"Doodling_2","拔牙" },
        {"Doodling_3","上学" },
        {"Doodling_4","考试" },
        {"Doodling_5","长大" },
        {"Doodling_6","唠叨" },
        {"Doodling_7","中考" },
        {"Doodling_8","学习压力" },
        {"Doodling_9","高考" },
        {"Doodling_10","录取通知书" },
        {"Doodling_11","想家" },
        {"Doodling_12","迷茫" },
        {"Doodling_13","恋爱" },
        {"Doodling_14","考研" },
        {"Doodling_15","毕业" },
        {"Doodling_16","找工作" },
        {"Doodling_17","业绩" },
        {"Doodling_18","婚姻" },
        {"Doodling_19","事业" },
        {"Doodling_20","房子" },
        {"Doodling_21","车子" },
        {"Doodling_22","孩子" },
        {"Doodling_23","教育" },
        {"Doodling_24","健康" },
        {"Doodling_25","时间" },
        {"Doodling_26","家庭" },
        {"Doodling_27","孤寂" },
        {"Doodling_28","疾病" },
        {"Doodling_29","死亡" }
     };
    /// <summary>
    /// These are the unlock thresholds checked by IsUnlockDistance, and they never decrease along
    /// DoodlingSpiteStr order. The two 0 entries sit below the default UnlockDoodlingIndex of 2, so
    /// they start unlocked.
    /// </summary>
    private Dictionary<string, int> DoodlingDistance = new Dictionary<string, int>()
    {
        {"Doodling_Heart",0},
        {"Doodling_Star",0},
        {"Doodling_0",300 },
        {"Doodling_1",1460 },
        {"Doodling_2",2190 },
        {"Doodling_3",2555 },
        {"Doodling_4",2920},
        {"Doodling_5",4380 },
        {"Doodling_6",4745 },
        {"Doodling_7",5110 },
        {"Doodling_8",5475 },
        {"Doodling_9",5840 },
        {"Doodling_10",6205 },
        {"Doodling_11",6570},
        {"Doodling_12",6935 },
        {"Doodling_13",7300 },
        {"Doodling_14",7665 },
        {"Doodling_15",8030 },
        {"Doodling_16",8395 },
        {"Doodling_17",8760 },
        {"Doodling_18",9125 },
        {"Doodling_19",9490 },
        {"Doodling_20",9855 },
        {"Doodling_21",10220 },
        {"Doodling_22",10950 },
        {"Doodling_23",12775 },
        {"Doodling_24",14600 },
        {"Doodling_25",16425 },
        {"Doodling_26",18250 },
        {"Doodling_27",21900 },
        {"Doodling_28",25550 },
        {"Doodling_29",29200 }
     };
    /// <summary>
    /// Filled in InitData from every sprite under Resources/Images/Doodling; Dictionary.Add throws
    /// if two sprites share a name.
    /// </summary>
    private Dictionary<string, Sprite> DoodlingSprite = new Dictionary<string, Sprite>();
    /// <summary>
    /// Holds an unlock flag per loaded sprite, derived from UnlockDoodlingIndex at load and
    /// afterwards changed only by UnlockDoodling.
    /// </summary>
    private Dictionary<string, bool> DooolingUnlockState = new Dictionary<string, bool>();

    //---------------
    //场景
    public static Base Instance;

    //高度计
    //玩家总距离
    private long StoryDistance;
    private long EndlessDistance;
    public static string Story = "Story";
    public static string Endless = "Endless";

    //现在的模式(故事还是无尽)
    [HideInInspector]
    public string GameMode;

    //引导
    private bool GuideState;

    //复活的次数
    private int ReviveCount = 0;
    //---------------
    //特别游戏道具
    //刷子
    private int BrushCapacity;
    private int DefaultBrushCapacity = 300;
    private int MaxBrushCapacity = 600;
    /// <summary>
    /// Unix-second expiry of the brush upgrade; it is 0 when nothing is saved.
    /// </summary>
    private long MaxBrushDurationTime;
    /// <summary>
    /// Each purchase adds 300 seconds (five minutes), counted from now or on top of the time still
    /// left.
    /// </summary>
    private long AddBrushDurationTime = 300;//另一个是固定的
    //双倍吸取道具
    private int InvTime;
    private int DefaultInvTime = 10;
    private int MaxInvTime = 15;
    private long MaxInvDurationTime;
    private long AddInvDurationTime = 300;
    //转化率y
    private int Conversion;
    private int DefaultConversion = 1;
    private int MaxConversion = 2;
    private long MaxConversionDurationTime;
    private long AddConversionDurationTime = 300;

    //----------
    private int GameStarCount;
    //引导的key
    private string GuideKey="Guidetest1";
    //当前的时间
    long NowTime = 0;
    //-------------------------
    //涂鸦时间按照顺序走的
    private void Awake()
    {
        Instance = this;
    }

    // Use this for initialization
    private void Start()
    {
        //初始化
        BrushCapacity = DefaultBrushCapacity;
        InvTime = DefaultInvTime;
        Conversion = DefaultConversion;

        // This call must follow the defaults above, because InitData only overrides them when a
        // saved expiry is still in the future.
        InitData();
    }
    /// <summary>
    /// 初始化数据
    /// </summary>
    private void InitData()
    {
        // Without a saved key GuideState stays false; any saved value other than 0 reads as true.
        if (PlayerPrefs.HasKey(GuideKey))
        {
            int stateindex = PlayerPrefs.GetInt(GuideKey);

            if (stateindex == 0)
            {
                GuideState = false;
            }
            else
            {
                GuideState = true;
            }
        }
        if (PlayerPrefs.HasKey("GameStarCount"))
        {
            GameStarCount = PlayerPrefs.GetInt("GameStarCount");
        }

        // A saved index replaces the starting value of 2.
        if (PlayerPrefs.HasKey("UnlockDoodlingIndex"))
        {
            UnlockDoodlingIndex = PlayerPrefs.GetInt("UnlockDoodlingIndex");
        }
        if (PlayerPrefs.HasKey("ReviveCount"))
        {
            ReviveCount = PlayerPrefs.GetInt("ReviveCount");
        }
        if (PlayerPrefs.HasKey("MaxBrushDurationTime"))
        {
            // Longs are kept as strings because PlayerPrefs has no long setter. Text that is not a
            // number makes long.Parse throw, which skips the rest of InitData, sprite loading
            // included.
            MaxBrushDurationTime = long.Parse(PlayerPrefs.GetString("MaxBrushDurationTime"));
            // Example: expiry 1000 with now 900 gives capacity 600 for this session; with now 1100
            // it stays at the default 300.
            if (MaxBrushDurationTime > GetNowTime())
            {
                BrushCapacity = MaxBrushCapacity;
            }
        }
        if (PlayerPrefs.HasKey("MaxInvDurationTime"))
        {
            MaxInvDurationTime = long.Parse(PlayerPrefs.GetString("MaxInvDurationTime"));
            if (MaxInvDurationTime > GetNowTime())
            {
                InvTime = MaxInvTime;
            }
        }
        if (PlayerPrefs.HasKey("MaxConversionDurationTime"))
        {
            MaxConversionDurationTime = long.Parse(PlayerPrefs.GetString("MaxConversionDurationTime"));
            if (MaxConversionDurationTime > GetNowTime())
            {
                Conversion = MaxConversion;
            }
        }
        if (PlayerPrefs.HasKey("StoryDistance"))
        {
            StoryDistance = long.Parse(PlayerPrefs.GetString("StoryDistance"));
        }
        if (PlayerPrefs.HasKey("EndlessDistance"))
        {
            EndlessDistance = long.Parse(PlayerPrefs.GetString("EndlessDistance"));
        }
        //加载资源
        Sprite[] Doodlings = Resources.LoadAll<Sprite>("Images/Doodling");

        for (int i = 0; i < Doodlings.Length; i++)
        {
            string name = Doodlings[i].name;
            DoodlingSprite.Add(name, Doodlings[i]);

            bool stasu = false;
            // A sprite absent from DoodlingSpiteStr gets index -1, which is below any
            // UnlockDoodlingIndex of 0 or more, so it counts as unlocked.
            int index = Array.IndexOf(DoodlingSpiteStr, name);
            // Example: with UnlockDoodlingIndex 5, positions 0 to 4 (Heart, Star, Doodling_0,
            // Doodling_1, Doodling_2) start unlocked, and Doodling_3 onward start locked.
            if (index < UnlockDoodlingIndex)
            {
                stasu = true;
            }
            DooolingUnlockState.Add(name, stasu);
        }

    }
    /// <summary>
    /// 设置引导状态
    /// </summary>
    public void SetGuideState(bool state)
    {
        GuideState = state;
        if (state)
        {
            PlayerPrefs.SetInt(GuideKey, 1);
        }
        else
        {
            PlayerPrefs.SetInt(GuideKey, 0);
        }
        print("引导结束");
    }

    public bool GetGuideState()
    {
        return GuideState;
    }
    /// <summary>
    /// 获取当前涂鸦
    /// </summary>
    /// <returns></returns>
    public Sprite GetDoodlingSprite(string name)
    {
        // Throws KeyNotFoundException for a name with no loaded sprite, so callers must pass exact
        // sprite names.
        return DoodlingSprite[name];
    }

    public string GetDoodlingName(string key)
    {
        return DoolingName[key];
    }

    public int GetDoodlingDistance(string name)
    {
        return DoodlingDistance[name];
    }

    /// <summary>
    /// 看现在是否可以解锁涂鸦
    /// </summary>
    public void IsUnlockDistance(long dist)
    {
        // Once all 32 entries are unlocked, the index equals the array length and further
        // distances are ignored.
        if (UnlockDoodlingIndex >= DoodlingSpiteStr.Length)
        {
            return;
        }

        string curname = DoodlingSpiteStr[UnlockDoodlingIndex];
        float distance = DoodlingDistance[curname];

        // At most one doodle unlocks per call. With index 2 and dist 3000, Doodling_0 (300)
        // unlocks and the index becomes 3, while Doodling_1 (1460) waits for a later call.
        if (dist >= distance)
        {
            UnlockDoodlingIndex++;
            // The index is saved at once, but the flag set below lives only in memory; at the next
            // launch InitData rebuilds every flag from this saved index.
            PlayerPrefs.SetInt("UnlockDoodlingIndex", UnlockDoodlingIndex);

            print(("解锁" + curname + "  " + distance));
            UnlockDoodling(curname);

        }
    }

    public int GetUnlockIndex()
    {
        return UnlockDoodlingIndex;
    }

    public void UnlockDoodling(string name)
    {
        DooolingUnlockState[name] = true;
    }
    public bool GetDoodlingState(string name)
    {
        return DooolingUnlockState[name];
    }

    public string[] GetDoodlingSpiteStr()
    {
        return DoodlingSpiteStr;
    }

    //获取故事设置最远的距离
    public long GetStoryMaxDistance(long dist, out long History)
    {
        long distance = dist;
        // History gets the record as it stood before this call, even when dist replaces it.
        History = StoryDistance;
        //如果最大值大于我传进来的值的话
        if (StoryDistance > dist)
        {
            distance = StoryDistance;
        }
        //如果是目前的距离加上去比原本距离多的话
        else
        {
            // Ties land here too. Example: with record 500, dist 700 returns 700 with History 500
            // and saves 700, while dist 400 returns 500 and saves nothing.
            StoryDistance = dist;
            print("设置故事最远距离");
            PlayerPrefs.SetString("StoryDistance", StoryDistance.ToString());
        }

        return distance;
    }

    //获取无尽设置最远的距离
    public long GetEndlessMaxDistance(long dist, out long History)
    {
        // Same rules as GetStoryMaxDistance, applied to the endless record and its own PlayerPrefs
        // key.
        long distance = dist;
        History = EndlessDistance;

        //如果最大值大于我传进来的值的话
        if (EndlessDistance > dist)
        {
            distance = EndlessDistance;
        }
        //如果是目前的距离加上去比原本距离多的话
        else
        {
            EndlessDistance = dist;
            print("设置无尽最远距离");

            PlayerPrefs.SetString("EndlessDistance", EndlessDistance.ToString());
        }

        return distance;
    }

    public int GetReviveCount()
    {
        return ReviveCount;
    }

    public void SetReviveCount(int num)
    {
        // num is a change, not a total: a negative num spends revives, and the result is clamped
        // at 0 before saving.
        ReviveCount += num;
        if (ReviveCount < 0)
        {
            ReviveCount = 0;
        }
        PlayerPrefs.SetInt("ReviveCount", ReviveCount);
    }

    //-------------------
    //刷子数量
    //--------
    /// <summary>
    /// 是否选购了最大次数的
    /// </summary>
    public bool IsGetMaxBrush()
    {
        bool state = false;
        if (BrushCapacity >= MaxBrushCapacity)
        {
            state = true;
        }
        return state;
    }
    /// <summary>
    /// 获取刷子数量
    /// </summary>
    /// <returns></returns>
    public int GetBrushCapacity()
    {
        return BrushCapacity;
    }
    /// <summary>
    /// 增加刷子数量
    /// </summary>
    public void AddBrushCapacity()
    {
        // Buying sets the capacity straight to the maximum; repeat purchases only lengthen how
        // long it lasts.
        BrushCapacity = MaxBrushCapacity;

        long tempnow = GetNowTime();

        // An expired upgrade counts 300 seconds from now, while a running one stacks; for example,
        // expiry 1200 at now 1000 becomes 1500.
        if (MaxBrushDurationTime < tempnow)
        {
            MaxBrushDurationTime = tempnow + AddBrushDurationTime;
        }
        else
        {
            MaxBrushDurationTime += AddBrushDurationTime;
        }
        PlayerPrefs.SetString("MaxBrushDurationTime", MaxBrushDurationTime.ToString());
    }
    /// <summary>
    /// 是否取消了买刷子的权力
    /// </summary>
    public bool IsCancelAddBrushCapacity()
    {
        bool state = false;
        long tempv = 0;
        // Only the sign of the remaining seconds is used here; the formatted string is not needed.
        GetNowTimeSpace(MaxBrushDurationTime, out tempv);
        // Zero seconds left counts as expired and resets capacity to 300. If the upgrade was never
        // bought, the expiry is 0, so this also returns true.
        if (tempv <= 0)
        {
            state = true;
            BrushCapacity = DefaultBrushCapacity;
        }

        return state;
    }

    public long GetMaxBrushDurationTime()
    {
        return MaxBrushDurationTime;
    }

    public void SetMaxBrushDurationTime(long v)
    {
        // Adds v seconds in memory only; the new expiry is not written to PlayerPrefs here.
        MaxBrushDurationTime += v;
    }
    //-----------------------
    //双倍吸收
    //--------
    public bool IsGetMaxInvTime()
    {
        bool state = false;
        if (InvTime >= MaxInvTime)
        {
            state = true;
        }
        return state;
    }
    public int GetInvTime()
    {
        return InvTime;
    }
    public void AddInvTime()
    {
        // Same expiry rules as the brush upgrade, raising InvTime from 10 to 15 while it lasts.
        InvTime = MaxInvTime;
        long tempnow = GetNowTime();

        if (MaxInvDurationTime < tempnow)
        {
            MaxInvDurationTime = tempnow + AddInvDurationTime;
        }
        else
        {
            MaxInvDurationTime += AddInvDurationTime;
        }
        PlayerPrefs.SetString("MaxInvDurationTime", MaxInvDurationTime.ToString());
    }

    public bool IsCancelAddInvTime()
    {
        bool state = false;
        long tempv = 0;
        GetNowTimeSpace(MaxInvDurationTime, out tempv);
        // Same check as IsCancelAddBrushCapacity, reverting InvTime to 10.
        if (tempv <= 0)
        {
            state = true;
            InvTime = DefaultInvTime;
        }

        return state;
    }

    public long GetMaxInvDurationTime()
    {
        return MaxInvDurationTime;
    }

    public void SetMaxInvDurationTime(long v)
    {
        MaxInvDurationTime += v;
    }
    //-------------------
    //转换率
    //--------
    public bool IsGetMaxConversion()
    {
        bool state = false;
        if (Conversion >= MaxConversion)
        {
            state = true;
        }
        return state;
    }
    public int GetConversion()
    {
        return Conversion;
    }
    public void AddConversion()
    {
        // Raises Conversion from 1 to 2 and extends its expiry by the same rules as the brush
        // upgrade.
        Conversion = MaxConversion;
        long tempnow = GetNowTime();

        if (MaxConversionDurationTime < tempnow)
        {
            MaxConversionDurationTime = tempnow + AddConversionDurationTime;
        }
        else
        {
            MaxConversionDurationTime += AddConversionDurationTime;
        }
        PlayerPrefs.SetString("MaxConversionDurationTime", MaxConversionDurationTime.ToString());
    }
    public bool IsCancelAddConversion()
    {
        bool state = false;
        long tempv = 0;
        GetNowTimeSpace(MaxConversionDurationTime, out tempv);
        // Reverts Conversion to 1 once its expiry is reached.
        if (tempv <= 0)
        {
            state = true;
            Conversion = DefaultConversion;
        }

        return state;
    }
    public long GetMaxConversionDurationTime()
    {
        return MaxConversionDurationTime;
    }

    public void SetMaxConversionDurationTime(long v)
    {
        MaxConversionDurationTime += v;
    }
    //--------------
    //游戏货币

    public int GetGameStarCount()
    {
        return GameStarCount;
    }

    public void SetGameStarCount(int num)
    {
        // num is added to the saved total, so stars are spent by passing a negative num.
        GameStarCount += num;
        PlayerPrefs.SetInt("GameStarCount", GameStarCount);
    }
    //-----------------
    public void LoadScene(string scenename)
    {
        SceneManager.LoadScene(scenename);
    }

    //获取现在时间戳
    public long GetNowTime()
    {
        // Whole seconds since the Unix epoch; Convert.ToInt64 rounds the fractional part to the
        // nearest second instead of truncating.
        long Time = Convert.ToInt64((System.DateTime.UtcNow - new System.DateTime(1970, 1, 1, 0, 0, 0)).TotalSeconds);

        return Time;
    }

    public string GetNowTimeSpace(long time, out long spacenum)
    {

        // The difference is positive while the target is ahead and 0 or negative once it has
        // passed. The raw value goes out through spacenum, while the returned text clamps at
        // 00:00.
        long tempnum = time - GetNowTime();
        spacenum = tempnum;

        return GetTimeFormat(tempnum);
    }

    public string GetTimeFormat(long time)
    {
        if (time < 0)
        {
            time = 0;
        }

        int miao = 0;
        int fen = 0;

        string miaostr = "";
        string fenstr = "";

        //时间格式处理
        miao = (int)(time % 60);
        // Long division already truncates, and minutes are not capped at 59, so 3725 seconds reads
        // 62:05.
        fen = Mathf.FloorToInt(time / 60);
        miaostr = miao.ToString();
        fenstr = fen.ToString();

        // Single digits get a leading zero: 65 seconds gives 01:05.
        if (miao < 10)
        {
            miaostr = "0" + miao;
        }
        if (fen < 10)
        {
            fenstr = "0" + fen;
        }

        return (fenstr + ":" + miaostr);
    }
}
