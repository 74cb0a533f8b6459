/*
 * Shows a page-by-page viewer over the doodles Doodling_0 to Doodling_29, taking each page's
 * sprite and title from Base.Instance and its text from a local table. Each page fades in on every
 * turn. Paging past the last page brings up a separate success panel, and paging back before the
 * first hides the viewer.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BookScript : MonoBehaviour
{
    //关闭按钮
    [HeaderAttribute("关闭按钮")]
    public Button CloseBtn;
    [HeaderAttribute("书籍按钮")]
    public Button BookBtn;
    //返回首页
    [HeaderAttribute("主页按钮")]
    public Button HomeBtn;

    //上一页
    [HeaderAttribute("上一页")]
    public Button PreBtn;
    //下一页
    [HeaderAttribute("下一页")]
    public Button NextBtn;

    //图片
    [HeaderAttribute("图片")]
    public Image _img;

    //标题
    [HeaderAttribute("标题")]
    public Text _title;
    //描述
    [HeaderAttribute("描述")]
    public Text _desc;
    //逃离成功
    [HeaderAttribute("逃离成功页面")]
    public GameObject SuccessPage;

    //当前页数
    private int CurrentPageIndex;
    //最大页数
    private int MaxPageIndex = 29;
    //最小页数
    private int MinPageIndex;

    /// <summary>
    /// Looked up in SetContext; a key missing here falls back to the default text set there.
    /// </summary>
    private Dictionary<string, string> DoolingDescribe = new Dictionary<string, string>()
    {
        {"Doodling_0","请更新最新版本!!!" },
        {"Doodling_1","请更新最新版本!!!" },
        {"Doodling_2",".。。。。。。。。。。。。。。。。。。。。。。。"},
        {"Doodling_3",".。。。。。。。。。。。。。。。。。。。。。。。"},
        {"Doodling_4",".。。。。。。。。。。。。。。。。。。。。。。。"},
        {"Doodling_5",".。。。。。。。。。。。。。。。。。。。。。。。"},
        {"Doodling_6","。。。。。。。。。。。。。。。。。。。。。。。"},
        {"Doodling_7","。。。。。。。。。。。。。。。。。。。。。。。"},
        {"Doodling_8","。。。。。。。。。。。。。。。。。。。。。。。"},
        {"Doodling_9","。。。。。。。。。。。。。。。。。。。。。。。"},
        {"Doodling_10","。。。。。。。。。。。。。。。。。。。。。。。"},
        {"Doodling_11","。。。。。。。。。。。。。。。。。。。。。。。"},
        {"Doodling_12","。。。。。。。。。。。。。。。。。。。。。。。"},
        {"Doodling_13","。。。。。。。。。。。。。。。。。。。。。。。"},
        {"Doodling_14","。。。。。。。。。。。。。。。。。。。。。。。"},
        {"Doodling_15","。。。。。。。。。。。。。。。。。。。。。。。"},
        {"Doodling_16","。。。。。。。。。。。。。。。。。。。。。。。"},
        {"Doodling_17","。。。。。。。。。。。。。。。。。。。。。。。"},
        {"Doodling_18","。。。。。。。。。。。。。。。。。。。。。。。"},
        {"Doodling_19","。。。。。。。。。。。。。。。。。。。。。。。"},
        {"Doodling_20","。。。。。。。。。。。。。。。。。。。。。。。"},
        {"Doodling_21","。。。。。。。。。。。。。。。。。。。。。。。"},
        {"Doodling_22","。。。。。。。。。。。。。。。。。。。。。。。"},
        {"Doodling_23","。。。。。。。。。。。。。。。。。。。。。。。"},
        {"Doodling_24","。。。。。。。。。。。。。。。。。。。。。。。"},
        {"Doodling_25","。。。。。。。。。。。。。。。。。。。。。。。"},
        {"Doodling_26","。。。。。。。。。。。。。。。。。。。。。。。"},
        {"Doodling_27","。。。。。。。。。。。。。。。。。。。。。。。"},
        {"Doodling_28","。。。。。。。。。。。。。。。。。。。。。。。"},
        {"Doodling_29","。。。。。。。。。。。。。。。。。。。。。。。"}
    };

    // Use this for initialization
    private void Start()
    {
        // The viewer must be active at scene load for Start to run and wire these buttons; it
        // hides itself first.
        Hide();
        BookBtn.onClick.AddListener(Show);
        CloseBtn.onClick.AddListener(Hide);
        HomeBtn.onClick.AddListener(Close);
        PreBtn.onClick.AddListener(PrePage);
        NextBtn.onClick.AddListener(NextPage);
    }

    void Show()
    {
        print("点击");
        gameObject.SetActive(true);
        SuccessPage.SetActive(false);
        // Show always restarts at page 0, which is Doodling_0; Heart and Star never get a page.
        CurrentPageIndex = 0;

        SetContext("Doodling_0");
    }

    void Hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 关闭返回主页
    /// </summary>
    void Close()
    {
        Base.Instance.LoadScene("Home");
    }

    void PrePage()
    {
        // This is true only while the success page is showing, because NextPage parks the index at
        // 30; stepping back then returns to page 29.
        if (CurrentPageIndex > MaxPageIndex)
        {
            SuccessPage.SetActive(false);
        }

        CurrentPageIndex--;

        // MinPageIndex keeps its default of 0, so going back from page 0 closes the viewer with
        // the index reset to 0.
        if (CurrentPageIndex < MinPageIndex)
        {
            CurrentPageIndex = 0;
            Hide();
            return;
        }
        // Keys are built from the index, so each page n needs a Doodling_n sprite and name in
        // Base, or the lookups throw.
        string tempkey = "Doodling_" + CurrentPageIndex;

        SetContext(tempkey);
    }

    void NextPage()
    {
        CurrentPageIndex++;

        // Held at one past 29, so PrePage from the success page hides it and shows page 29.
        if (CurrentPageIndex > MaxPageIndex)
        {
            SuccessPage.SetActive(true);
            CurrentPageIndex = MaxPageIndex + 1;
            return;
        }

        string tempkey = "Doodling_" + CurrentPageIndex;

        SetContext(tempkey);
    }
    void SetContext(string key)
    {
        AudioControl.Instance.PlaySound("Sound_PageTurn");

        Color colorimg = _img.color;
        Color colortitle = _title.color;
        Color colordesc = _desc.color;

        // The alpha of the image, title and description starts at 0 on every turn, and ChnageColor
        // brings it back up, so each page fades in.
        float v = 0;
        colorimg.a = v;
        colortitle.a = v;
        colordesc.a = v;

        _img.color = colorimg;
        _title.color = colortitle;
        _desc.color = colordesc;

        _img.sprite = Base.Instance.GetDoodlingSprite(key);

        _title.text = Base.Instance.GetDoodlingName(key);

        string desc = "暂时还没写！！！！！！！！！！！！！！！！！！！！";

        if (DoolingDescribe.ContainsKey(key))
        {
            desc = DoolingDescribe[key];
        }

        _desc.text = desc;
        // Cancelling first stops a fade still running from a quick earlier turn, so only one
        // repeating call raises the alpha.
        CancelInvoke("ChnageColor");
        // Steps of 0.05 every 0.05 seconds reach full alpha after about 20 calls, roughly one
        // second of scaled time.
        InvokeRepeating("ChnageColor", 0, 0.05f);
    }

    void ChnageColor()
    {
        Color colorimg = _img.color;
        Color colortitle = _title.color;
        Color colordesc = _desc.color;

        // The image alpha serves as the shared counter, keeping the title and description in step
        // with it.
        float v = _img.color.a + 0.05f;
        colorimg.a = v;
        colortitle.a = v;
        colordesc.a = v;

        _img.color = colorimg;
        _title.color = colortitle;
        _desc.color = colordesc;

        if (v >= 1)
        {
            CancelInvoke("ChnageColor");
        }
    }
}
