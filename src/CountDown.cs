/*
 * Shows a countdown number that drops by one each time Update gathers a full second of frame time,
 * while a repeating invoke pulses the text scale. When the count reaches zero, it hides the object
 * and runs the optional callback. Start hides it, so StartCountDown must be called to set it
 * running.
 */
using UnityEngine;
using UnityEngine.UI;

public class CountDown : MonoBehaviour
{
    [Header("倒计时文本")]
    public Text TimeText;

    int TimeCount; //倒计时
    float NowTime; //当前时间
    bool IsRun; //是否运行

    float ScaleSpeed; //缩放速度

    public delegate void CountDownFunc();
    CountDownFunc func;


    void Start()
    {
        Hide();
    }

    /// <summary>
    /// 开始倒计时
    /// </summary>
    public void StartCountDown(int t, CountDownFunc f = null) //带参数的CountDown
    {
        TimeCount = t;
        TimeText.text = TimeCount.ToString();

        ScaleSpeed = 0.02f;
        // Cancel first so that a restart does not run two pulse loops at once, which would double
        // the scaling speed.
        CancelInvoke("ScaleText");
        InvokeRepeating("ScaleText", 0, 0.01f);

        TimeText.GetComponent<RectTransform>().localScale = Vector2.one;

        func = f;

        NowTime = 0;
        Show();
    }

    /// <summary>
    /// 显示
    /// </summary>
    public void Show()
    {
        gameObject.SetActive(true);
        IsRun = true;
    }
    /// <summary>
    /// 隐藏
    /// </summary>
    void Hide()
    {
        CancelInvoke("ScaleText");
        gameObject.SetActive(false);
        IsRun = false;
    }

    /// <summary>
    /// 缩放文本
    /// </summary>
    void ScaleText()
    {
        Vector2 vector2 = TimeText.GetComponent<RectTransform>().localScale;
        vector2.x += ScaleSpeed;
        vector2.y += ScaleSpeed;

        // Reverses the direction once the scale leaves 0.8–1.5; from 1.0 at +0.02 per tick, this
        // takes about 25 ticks.
        if (vector2.x >= 1.5f || vector2.x <= 0.8f)
            ScaleSpeed = -ScaleSpeed;

        TimeText.GetComponent<RectTransform>().localScale =  vector2;
    }

    private void Update()
    {
        if (!IsRun)
            return;

        NowTime += Time.deltaTime;
        if (NowTime >= 1)
        {
            // Resetting to zero drops any part of a second left over from this frame.
            NowTime = 0;
            TimeCount--;
            if (TimeCount <= 0)
            {
                // Hiding before the callback lets the callback call StartCountDown again and turn
                // the countdown back on.
                Hide();
                if (func != null)
                    func();
            }
            TimeText.text = TimeCount.ToString();
        }
    }
}
