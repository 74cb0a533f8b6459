/*
 * Game-over panel with two stages: a revive countdown and then a settlement view. Show starts a
 * countdown that ticks once a second through HideRevive. Reaching zero or pressing close runs
 * StopRevive, which plays the game-over sound and compares the run's distance with the best
 * distance stored in Base. It then awards stars and calls into the Android activity. The revive,
 * restart and home buttons each hide the panel first and then hand control to Game or Base.
 */
using UnityEngine;
using UnityEngine.UI;

public class OverPage : MonoBehaviour
{
		
    [Header("结算页面")]
    public GameObject SettlePage;
    [Header("复活页面")]
    public GameObject RevivePage;
    [Header("复活倒计时")]
    public Text ReviveTimeText;
    /// <summary>
    /// Holds the seconds left on the countdown: Show sets it to 3 and HideRevive lowers it.
    /// </summary>
    private int ReviveTime;
    [Header("关闭复活")]
    public Button CloseRevive;
    [Header("复活按钮")]
    public Button ReviveBtn;
    [Header("再来一次")]
    public Button RestartBtn;
    [Header("回到首页")]
    public Button BackHomeBtn;
    [Header("行走距离")]
    public Text DistanceText;
    [Header("最远距离")]
    public Text MaxDistanceText;
    [Header("五角星数量")]
    public Text AddStarText;
    [Header("刷新纪录")]
    public GameObject NewResult;


    public static OverPage Instance;
    void Awake()
    {
        Instance = this;

    }


    void Start()
    {
        // The panel stays inactive until Show is called.
        Hide();

        ReviveBtn.onClick.AddListener(delegate {
            ReviveRole();
        });

        RestartBtn.onClick.AddListener(delegate {
            RestartGame();
        });

        BackHomeBtn.onClick.AddListener(delegate {
            BackHome();
        });
        
        CloseRevive.onClick.AddListener(delegate{
            StopRevive();
        });

    }
    //显示复活倒数页面
    public void Show()
    {
        gameObject.SetActive(true);
        SettlePage.SetActive(false);
        RevivePage.SetActive(true);
        ReviveTime = 3;
        UpdateReviveTimeText();
        // The first tick comes after one second and then one comes every second. The text shows 3,
        // 2, 1, 0, and at 0 StopRevive runs, about three seconds after Show.
        InvokeRepeating("HideRevive", 1, 1);
    }

    public void Hide()
    {
        // Stops the countdown before hiding, so that a revive or restart does not leave ticks
        // running.
        CancelInvoke("HideRevive");
        gameObject.SetActive(false);
    }

    public void HideRevive()
    {
        ReviveTime--;
        UpdateReviveTimeText();
        if (ReviveTime <= 0)
        {
            StopRevive();
        }
    }
  
    private void StopRevive()
    {
        // StopRevive is also reached from the close button while the countdown is still repeating,
        // so the countdown is stopped here too.
        CancelInvoke("HideRevive");
        AudioControl.Instance.StopMusic();
        AudioControl.Instance.PlaySound("Sound_GameOver");

        //隐藏复活页面
        RevivePage.SetActive(false);
        //显示结束分页
        SettlePage.SetActive(true);

        long Distance = Game.Instance.GetGameDistance();
        print("距离" + Distance);
        long MaxDistance;
        long OldMaxDistance;
        if (Base.Instance.GameMode == Base.Story)
        {
            // Base returns the best distance and also hands back the previous best through
            // OldMaxDistance, which the record check below uses.
            MaxDistance = Base.Instance.GetStoryMaxDistance(Distance,out OldMaxDistance);
            DistanceText.text = "本次距离" + Distance + "cm";
            MaxDistanceText.text = "最远距离" + MaxDistance + "cm";
        }
        else
        {
            MaxDistance = Base.Instance.GetEndlessMaxDistance(Distance,out OldMaxDistance);
            DistanceText.text = "本次距离" + Distance + "cm";
            MaxDistanceText.text = "最远距离" + MaxDistance + "cm";
        }
        int StarCount = Game.Instance.GetStarCount();


        //判断是否创造 新纪录
        if (Distance > OldMaxDistance)
        {
            // A record needs the run to strictly beat the previous best, so an equal distance
            // earns no bonus. For example, 3000 against a best of 2800 shows the record badge and
            // adds 5 stars.
            StarCount += 5;
            NewResult.SetActive(true);
        }
        else {
            NewResult.SetActive(false);
        }

        AddStarText.text = "+" + StarCount;
        // Passes the run's star total to Base, with the record bonus included.
        Base.Instance.SetGameStarCount(StarCount);

        // Uses Unity's UnityPlayer class to call showChap with argument 0 on the current Android
        // activity, so this path works only on Android.
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            jo.Call<string>("showChap", new object[] { 0 });
    }

   
    private void ReviveRole()
    {

        // With tickets left, one is spent through Base and Game revives the role.
        if (Base.Instance.GetReviveCount() > 0)
        {
            //隐藏当前页面
            Hide();
            print("复活券减1");
            Base.Instance.SetReviveCount(-1);
            Game.Instance.Revive();
        }
        else
        {
             
            // Without tickets, the Android activity's showReward is called, and the revive follows
            // right away in the same call.
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call<string>("showReward", new object[] { 0 });
            Hide();
            print("复活券减1");
            Game.Instance.Revive();
        }
       

    }
  
    //重新开始游戏
    private void RestartGame()
    {
        Hide();
        Game.Instance.ResetGame();
    }

    private void BackHome()
    {
        Hide();
        // The Home scene load is requested before the Android showChap call.
        Base.Instance.LoadScene("Home");

        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");     
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");  
        jo.Call<string>("showChap", new object[] { 0 });
    }

    private void UpdateReviveTimeText()
    {
        ReviveTimeText.text = ReviveTime.ToString();
}
}
