/*
 * Star shop panel offering four upgrades: three timed boosts and a revive. Each buy button records
 * its event and fixed star cost; Draw charges the cost through Base, and DrawResult applies the
 * upgrade and shows a popup. Each timed boost shows a remaining-time text that an InvokeRepeating
 * loop refreshes once a second, and a flag stops a purchase from starting a second loop. Hide
 * cancels all the loops and Show rebuilds them through Init.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LuckDrawScript : MonoBehaviour {

    [Header("打开按钮")]
    public Button OpenBtn;
    [Header("关闭按钮")]
    public Button CloseBtn;
    [Header("帮助按钮")]
    public Button LuckDrawHelpBtn;
    [Header("帮助页面")]
    public GameObject LuckDrawHelpCanvas;
    [Header("页面")]
    public GameObject Page;
    [Header("列表")]
    public GameObject BottomList;
    [Header("能量槽按钮")]
    public Button BuyBrushBtn;
    [Header("暴走模式按钮")]
    public Button BuyInvBtn;
    [Header("转换能力按钮")]
    public Button BuyConversionBtn;
    [Header("复活次数按钮")]
    public Button BuyReviveBtn;

    [Header("文本")]
    public Text LuckDrawText_0;
    public Text LuckDrawText_1;
    public Text LuckDrawText_2;
    public Text LuckDrawText_3;

    [Header("五角星文本")]
    public Text GameStarText;

    [Header("消耗文本")]
    public Text NeedStar_ID_0;
    public Text NeedStar_ID_1;
    public Text NeedStar_ID_2;
    public Text NeedStar_ID_3;

    /// <summary>
    /// Star cost of each upgrade, written into the cost texts in Start and charged in Draw.
    /// </summary>
    private const int LuckDraw_ID_0_Star = 15;
    private const int LuckDraw_ID_1_Star = 5;
    private const int LuckDraw_ID_2_Star = 10;
    private const int LuckDraw_ID_3_Star = 20;

    /// <summary>
    /// Event keys matched by the switch in DrawResult; they must stay constants to serve as case
    /// labels.
    /// </summary>
    private const string LuckDraw_ID_0 = "UpdateBrushCapacity";
    private const string LuckDraw_ID_1 = "UpdateInvTime";
    private const string LuckDraw_ID_2 = "UpdateConversion";
    private const string LuckDraw_ID_3 = "Revive+1";

    /// <summary>
    /// Set by a buy handler just before it calls Draw, so DrawResult sees the event of the button
    /// just pressed.
    /// </summary>
    private string CurrentEvent;

    private int NeedStar;

    /// <summary>
    /// True while the matching countdown is repeating, so a second purchase does not start another
    /// loop.
    /// </summary>
    private bool IsAddBrushCapacity = false;
    private bool IsAddInvTime = false;
    private bool IsAddConversion = false;

    private void Start () {
        Hide();
        OpenBtn.onClick.AddListener(Show);
        CloseBtn.onClick.AddListener(Hide);
        LuckDrawHelpBtn.onClick.AddListener(ShowHelp);
        LuckDrawHelpCanvas.GetComponent<Button>().onClick.AddListener(HideHelp);

        BuyBrushBtn.onClick.AddListener(LuckDraw_ID_0_OnClik);
        BuyInvBtn.onClick.AddListener(LuckDraw_ID_1_OnClik);
        BuyConversionBtn.onClick.AddListener(LuckDraw_ID_2_OnClik);
        BuyReviveBtn.onClick.AddListener(LuckDraw_ID_3_OnClik);

        NeedStar_ID_0.text = LuckDraw_ID_0_Star.ToString();
        NeedStar_ID_1.text = LuckDraw_ID_1_Star.ToString();
        NeedStar_ID_2.text = LuckDraw_ID_2_Star.ToString();
        NeedStar_ID_3.text = LuckDraw_ID_3_Star.ToString();
    }

    /// <summary>
    /// Forces a rebuild, waits for the end of the frame, and repeats while the list still measures
    /// zero width, so the list gets a real size after the page is activated.
    /// </summary>
    IEnumerator UpdateLayout(RectTransform rect) {
        LayoutRebuilder.ForceRebuildLayoutImmediate(rect);
        yield return new WaitForEndOfFrame();
        Vector2 ClampSize = rect.localScale;
        float width = rect.rect.width;  
        float height = rect.rect.height;  
        while (rect.rect.width == 0) {
            Debug.Log(rect.rect.width);
            LayoutRebuilder.ForceRebuildLayoutImmediate(rect);
            yield return new WaitForEndOfFrame();
        }
    }
    private void Show () {
        AudioControl.Instance.PlaySound("Sound_pop");
        Page.SetActive(true);
        // Init refreshes the texts and restarts the countdown of any boost that still has time
        // left.
        Init();
        StartCoroutine(UpdateLayout(BottomList.GetComponent<RectTransform>()));
    }

    private void Hide () {
        AudioControl.Instance.PlaySound("Sound_pop");
        Page.SetActive(false);
        LuckDrawHelpCanvas.SetActive(false);
        // With no argument this cancels every Invoke on the component, which stops all three
        // countdowns; Init restarts them on the next Show.
        CancelInvoke();
    }

    private void ShowHelp () {
        AudioControl.Instance.PlaySound("Sound_pop");
        LuckDrawHelpCanvas.SetActive(true);
    }

    private void HideHelp () {
         AudioControl.Instance.PlaySound("Sound_pop");
        LuckDrawHelpCanvas.SetActive(false);
    }

    private void Init () {
        // Each flag is cleared before its check because Hide cancelled the loops; a boost with
        // time left gets its loop restarted with no delay.
        IsAddBrushCapacity = false;
        long remainTime;
        // GetNowTimeSpace returns the text for the remaining span and passes the remaining amount
        // out; only a positive amount starts a countdown.
        string brushCapacityTime = Base.Instance.GetNowTimeSpace(Base.Instance.GetMaxBrushDurationTime(), out remainTime);
        LuckDrawText_0.text = brushCapacityTime;
        if (remainTime > 0) {
            IsAddBrushCapacity = true;
            InvokeRepeating("AddBrushCapacityCountDown", 0, 1);
        }

        IsAddInvTime = false;
        long remainInvTime;
        string invTime = Base.Instance.GetNowTimeSpace(Base.Instance.GetMaxInvDurationTime(), out remainInvTime);
        LuckDrawText_1.text = invTime;
        if (remainInvTime > 0) {
            IsAddInvTime = true;
            InvokeRepeating("AddInvTimeCountDown", 0, 1);
        }

        IsAddConversion = false;
        long remainConversionTime;
        string conversionTime = Base.Instance.GetNowTimeSpace(Base.Instance.GetMaxConversionDurationTime(), out remainConversionTime);
        LuckDrawText_2.text = conversionTime;
        if (remainConversionTime > 0) {
            IsAddConversion = true;
            InvokeRepeating("AddConversionCountDown", 0, 1);
        }

        // Stars and revives have no timer and are read only once here.
        GameStarText.text = Base.Instance.GetGameStarCount().ToString();

        LuckDrawText_3.text = Base.Instance.GetReviveCount().ToString();
    }

    private void LuckDraw_ID_0_OnClik () {
        CurrentEvent = LuckDraw_ID_0;
        NeedStar = LuckDraw_ID_0_Star;
        // Each button sets its event and cost first; this button charges 15 stars.
        Draw("nbOPElqzFsuCDMu5Yhh");
    }

    private void LuckDraw_ID_1_OnClik () {
        CurrentEvent = LuckDraw_ID_1;
        NeedStar = LuckDraw_ID_1_Star;
        Draw("TRUiVxQpLvBOEFo5pv4");
    }

    private void LuckDraw_ID_2_OnClik () {
        CurrentEvent = LuckDraw_ID_2;
        NeedStar = LuckDraw_ID_2_Star;
        Draw("PRVRq5yXiup0BIImo3k");
    }

    private void LuckDraw_ID_3_OnClik () {
        CurrentEvent = LuckDraw_ID_3;
        NeedStar = LuckDraw_ID_3_Star;
        Draw("WePve3DnvJ1zFmQw1pD");
    }

    private void Draw (string Id) {
        // The cost is passed as a negative number; for the revive button SetGameStarCount receives
        // -20.
        SetGameStar(-NeedStar);
        DrawResult();
    }

    private void DrawResult () {
        // An unrecognised event applies nothing, but the sound below still plays.
        switch (CurrentEvent) {
            case LuckDraw_ID_0 :
                print("增大能量槽");
                AddBrushCapacity();
                PopupScript.Instance.Show("超大能量槽");
                break;
            case LuckDraw_ID_1:
                print("加长暴走时间");
                AddInvTime();
                PopupScript.Instance.Show("超级暴走");
                break;
            case LuckDraw_ID_2 :
                print("增强转换能力");
                AddConversion();
                PopupScript.Instance.Show("超强吸收");
                break;
            case LuckDraw_ID_3 :
                print("复活次数加1");
                AddReviveCount();
                PopupScript.Instance.Show("复活次数+1");
                break;
            default:
                break;
        }
        AudioControl.Instance.PlaySound("BuyProp");
    }
    
    private void AddBrushCapacity () {
        Base.Instance.AddBrushCapacity();
        // A boost bought while its countdown runs only updates Base; the running loop reads the
        // new value on its next tick.
        if (!IsAddBrushCapacity) {
            IsAddBrushCapacity = true;
            InvokeRepeating("AddBrushCapacityCountDown", 0, 1);
        }
    }

    private void AddBrushCapacityCountDown () {
        long remainTime;
        string time = Base.Instance.GetNowTimeSpace(Base.Instance.GetMaxBrushDurationTime(), out remainTime);
        LuckDrawText_0.text = time;
        // When Base reports nothing left, the loop cancels itself and clears the flag, so the next
        // purchase can start a new loop.
        if (remainTime == 0) {
            print("结束能量槽");
            IsAddBrushCapacity = false;
            CancelInvoke("AddBrushCapacityCountDown");
        }
    }

    private void AddInvTime () {
        Base.Instance.AddInvTime();
        if (!IsAddInvTime) {
            IsAddInvTime = true;
            InvokeRepeating("AddInvTimeCountDown", 0, 1);
        }
    }

    private void AddInvTimeCountDown () {
        long remainTime;
        string time = Base.Instance.GetNowTimeSpace(Base.Instance.GetMaxInvDurationTime(), out remainTime);
        LuckDrawText_1.text = time;
        // Same stop rule as the capacity countdown.
        if (remainTime == 0) {
            print("结束暴走模式");
            IsAddInvTime = false;
            CancelInvoke("AddInvTimeCountDown");
        }
    }

    private void AddConversion () {
        Base.Instance.AddConversion();
        if (!IsAddConversion) {
            IsAddConversion = true;
            InvokeRepeating("AddConversionCountDown", 0, 1);
        }
    }

    private void AddConversionCountDown () {
        long remainTime;
        string time = Base.Instance.GetNowTimeSpace(Base.Instance.GetMaxConversionDurationTime(), out remainTime);
        LuckDrawText_2.text = time;
        // Same stop rule as the capacity countdown.
        if (remainTime == 0) {
            print("结束转换模式");
            IsAddConversion = false;
            CancelInvoke("AddConversionCountDown");
        }
    }

    private void AddReviveCount () {
        // Passes 1 to Base, then reads the count back for the text.
        Base.Instance.SetReviveCount(1);
        LuckDrawText_3.text = Base.Instance.GetReviveCount().ToString();
    }

    private void SetGameStar (int num) {
        // The text is read back from Base rather than worked out from num.
        Base.Instance.SetGameStarCount(num);
        GameStarText.text = Base.Instance.GetGameStarCount().ToString();
    }


}
