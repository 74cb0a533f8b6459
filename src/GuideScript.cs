/*
 * Runs the tutorial as four panels that scroll in from the right. Move shifts each panel by Speed;
 * the first time a panel reaches StartGuidePosi, Move pauses the game and shows that panel's text,
 * and for the first two panels it also starts a repeating finger animation. The matching StopGuide
 * method hides the text and resumes play, and the last one records completion in Base. Start works
 * out the finger's step and then hides and places everything.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuideScript : MonoBehaviour {

    /// <summary>
    /// Set in Awake to the most recently awoken instance.
    /// </summary>
    public static GuideScript Instance;

    [Header("引导文字")]
    public Text GuideText;
    [Header("引导1")]
    public GameObject Guide0;
    [Header("引导2")]
    public GameObject Guide1;
    [Header("引导3")]
    public GameObject Guide2;
    [Header("引导4")]
    public GameObject Guide3;
    [Header("引导3道具")]
    public Prop Guide2Prop;
    [Header("引导4道具")]
    public Prop Guide3Prop;
    [Header("触发引导位置")]
    public Transform StartGuidePosi;

    [Header("引导1手指开始位置")]
    public Transform Guide0StartPosi;
    [Header("引导1手指结束位置")]
    public Transform Guide0EndPosi;
    [Header("手指0")]
    public GameObject Guide0Finger;
    [Header("手指1")]
    public GameObject Guide1Finger;
    [Header("手指2")]
    public GameObject Guide2Finger;

 
    /// <summary>
    /// Set by StartGuide and cleared by Move once the last panel has scrolled a screen width past
    /// the left edge.
    /// </summary>
    [HideInInspector]
    public bool RunState;

    /// <summary>
    /// Each State flag latches its panel's trigger, so Move pauses the game for that panel only
    /// once; the Stop flags are set when that step is dismissed.
    /// </summary>
    [HideInInspector]
    public bool Guide0State;
    [HideInInspector]
    public bool Guide0Stop;
    [HideInInspector]
    public bool Guide1State;
    [HideInInspector]
    public bool Guide1Stop;
    [HideInInspector]
    public bool Guide2State;
    [HideInInspector]
    public bool Guide2Stop;
    [HideInInspector]
    public bool Guide3State;
    [HideInInspector]
    public bool Guide3Stop;

    /// <summary>
    /// Change in the pulsing finger's scale per tick; its sign flips at the bounds.
    /// </summary>
    private float ScaleSpeed = 0.1f;
    /// <summary>
    /// Offset of the sliding finger per tick, computed once in Start.
    /// </summary>
    private float MoveVx;
    private float MoveVy;

    private void Awake () {
        Instance = this;
    }

    private void Start () {
        Guide0Finger.transform.localPosition = Guide0StartPosi.localPosition;

        Vector2 to = Guide0EndPosi.localPosition;
        Vector2 from = Guide0StartPosi.localPosition;

        // preTime is the slope dx/dy; dividing dx and dy by its size gives the step
        // (dx, dy) * |dy / dx| * 0.1, which keeps the start-to-end direction. With dx 300 and dy 150
        // the step is (15, 7.5). Equal y values make preTime infinite and the step zero.
        float preTime = (to.x - from.x) / (to.y - from.y);

        MoveVx =  (to.x - from.x) / Mathf.Abs(preTime) * 0.1f;
        MoveVy = (to.y - from.y) / Mathf.Abs(preTime) * 0.1f;

        // InitGuide reads Game.Instance.ScreenWidth, so Game must already exist when Start runs.
        InitGuide();
    }

    private void InitGuide () {
        Guide0Finger.SetActive(false);
        Guide1Finger.SetActive(false);
        Guide2Finger.SetActive(false);

        // Guide2 and Guide3 keep their scene state here; StartGuide activates all four.
        Guide0.SetActive(false);
        Guide1.SetActive(false);
        GuideText.gameObject.SetActive(false);

        // The panels sit one, two, three and four screen widths to the right. With ScreenWidth 720
        // they begin at x 720, 1440, 2160 and 2880, and a negative Speed in Move brings them into
        // view one after another.
        Guide0.GetComponent<RectTransform>().localPosition = new Vector2(Game.Instance.ScreenWidth, 0);
        Guide1.GetComponent<RectTransform>().localPosition = new Vector2(Game.Instance.ScreenWidth * 2, 0);
        Guide2.GetComponent<RectTransform>().localPosition = new Vector2(Game.Instance.ScreenWidth * 3, 50);
        Guide3.GetComponent<RectTransform>().localPosition = new Vector2(Game.Instance.ScreenWidth * 4, 50);

        Guide2Prop.Init();
        Guide3Prop.Init();
    }

    public void StartGuide () {
        RunState = true;
        Guide0.SetActive(true);
        Guide1.SetActive(true);
        Guide2.SetActive(true);
        Guide3.SetActive(true);
    }

    /// <summary>
    /// CancelInvoke by name stops the InvokeRepeating started in Move, and GameStart lifts the
    /// pause that Move applied.
    /// </summary>
    public void StopGuide0 () {
        GuideText.gameObject.SetActive(false);
        Guide0Stop = true;
        Game.Instance.GameStart();
        Guide0Finger.SetActive(false);
        CancelInvoke("Guide0MoveFinger");
    }
    public void StopGuide1 () {
        GuideText.gameObject.SetActive(false);
        Guide1Stop = true;
        Game.Instance.GameStart();
        Guide1Finger.SetActive(false);
        CancelInvoke("Guide1MoveFinger");
    }
    public void StopGuide2 () {
        GuideText.gameObject.SetActive(false);
        Guide2Finger.SetActive(false);
        Guide2Stop = true;
        Game.Instance.GameStart();
    }
    /// <summary>
    /// This last step has no finger animation to cancel.
    /// </summary>
    public void StopGuide3 () {
        GuideText.gameObject.SetActive(false);
        Guide3Stop = true;
        Game.Instance.GameStart();

        // 完成引导
        Base.Instance.SetGuideState(true);
    }

    /// <summary>
    /// Called every 0.1 seconds. Once x passes the end point the finger jumps back to the start, so
    /// the loop relies on the end lying to the right of the start.
    /// </summary>
    private void Guide0MoveFinger () {
        Vector2 pos = Guide0Finger.transform.localPosition;
        pos.x += MoveVx;
        pos.y += MoveVy;
        Guide0Finger.transform.localPosition = pos;
        if (pos.x > Guide0EndPosi.localPosition.x) {
            Guide0Finger.transform.localPosition = Guide0StartPosi.localPosition;
        }        
    }

    /// <summary>
    /// From a scale of 1.0 the value runs 1.1 and 1.2, where the sign flips. It then falls back
    /// through 1.1 toward 0.8 and flips again, which gives a pulse.
    /// </summary>
    private void Guide1MoveFinger () {
        float scale = Guide1Finger.GetComponent<RectTransform>().localScale.x;
        scale += ScaleSpeed;

        if (scale >= 1.2f || scale <= 0.8f) {
            ScaleSpeed = -ScaleSpeed;
        }

        Guide1Finger.GetComponent<RectTransform>().localScale = new Vector2(scale, scale);
    }

    public void Move (float Speed) {
        Vector2 Guide0LocalPos = Guide0.GetComponent<RectTransform>().localPosition;
        Guide0LocalPos.x += Speed;
        Guide0.GetComponent<RectTransform>().localPosition = Guide0LocalPos;
        if (!Guide0State && Guide0LocalPos.x <= StartGuidePosi.GetComponent<RectTransform>().localPosition.x) {
            // 画线示范
            Guide0State = true;
            Game.Instance.GamePause();
            Guide0Finger.SetActive(true);
            GuideText.text = "*用手指画出点线让球躲避障碍";
            GuideText.gameObject.SetActive(true);
            // Waits 0.5 seconds, then steps the finger every 0.1 seconds until StopGuide0 cancels
            // it.
            InvokeRepeating("Guide0MoveFinger", 0.5f, 0.1f);
        }

        Vector2 Guide1LocalPos = Guide1.GetComponent<RectTransform>().localPosition;
        Guide1LocalPos.x += Speed;
        Guide1.GetComponent<RectTransform>().localPosition = Guide1LocalPos;
        if (!Guide1State && Guide1LocalPos.x <= StartGuidePosi.GetComponent<RectTransform>().localPosition.x) {
            // 加速示范
            Guide1State = true;
            Game.Instance.GamePause();
            Guide1Finger.SetActive(true);
            GuideText.text = "*双击屏幕可以让球加速";
            GuideText.gameObject.SetActive(true);
            InvokeRepeating("Guide1MoveFinger", 0.5f, 0.1f);
        }

        Vector2 Guide2LocalPos = Guide2.GetComponent<RectTransform>().localPosition;
        Guide2LocalPos.x += Speed;
        Guide2.GetComponent<RectTransform>().localPosition = Guide2LocalPos;
        if (!Guide2State && Guide2LocalPos.x <= StartGuidePosi.GetComponent<RectTransform>().localPosition.x) {
            // 点线收集能量示范
            Guide2State = true;
            // This step shows its finger without animation; StopGuide2 hides it.
            Guide2Finger.SetActive(true);
            Game.Instance.GamePause();
            GuideText.text = "*画点线会消耗能量\n*爱心可以转换为能量\n*球可以将碰到的点线回收转换为能量\n*注意!能量槽能量耗尽就画不了线哦！";
            GuideText.gameObject.SetActive(true);
        }

        Vector2 Guide3LocalPos = Guide3.GetComponent<RectTransform>().localPosition;
        Guide3LocalPos.x += Speed;
        Guide3.GetComponent<RectTransform>().localPosition = Guide3LocalPos;
        if (!Guide3State && Guide3LocalPos.x <= StartGuidePosi.GetComponent<RectTransform>().localPosition.x) {
            // 五角星示范
            Guide3State = true;
            Game.Instance.GamePause();
            GuideText.text = "*五角星可以让球暴走\n*暴走过程中球可以将碰到的障碍转换为能量";
            GuideText.gameObject.SetActive(true);
        }


        // 引导结束
        if (Guide3LocalPos.x < -Game.Instance.ScreenWidth) {
            print("停止新手教程了");
            // Guide3 started four screen widths to the right, so this happens after it has moved
            // five: with ScreenWidth 720, from 2880 to below -720.
            RunState = false;
        }
    }


    private void Update () {

    }


}
