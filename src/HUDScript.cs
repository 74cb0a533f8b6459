/*
 * Pause menu. Show pauses Game and labels the current mode. Hide, bound to the continue button,
 * resumes Game when one exists. Start hides the panel at once, which also calls GameStart.
 */
using UnityEngine;
using UnityEngine.UI;

public class HUDScript : MonoBehaviour {

    public static HUDScript Instance;

    [Header("继续游戏")]
    public Button Btn_Continue;
    [Header("回到首页")]
    public Button Btn_BackHome;

    [Header("游戏模式文本")]
    public Text GameModeText;

    private void Awake () {
        Instance = this;
    }

    private void Start () {
        Hide();

        Btn_Continue.onClick.AddListener(Hide);
        Btn_BackHome.onClick.AddListener(BackHome);
    }

    private void Hide () {
        AudioControl.Instance.PlaySound("Sound_pop");
        this.gameObject.SetActive(false);

        // The null check lets the menu open and close where no Game instance exists.
        if (Game.Instance != null) {
            Game.Instance.GameStart();
        }
        
    }

    public void Show () {
        AudioControl.Instance.PlaySound("Sound_pop");
        this.gameObject.SetActive(true);

        if (Game.Instance != null) {
            Game.Instance.GamePause();
            GameModeText.gameObject.SetActive(true);
            if (Base.Instance.GameMode == Base.Story) {
                GameModeText.text = "故事模式";
            } else {
                GameModeText.text = "无尽模式";
            }
        } else {
            GameModeText.gameObject.SetActive(false);
        }
    }

    private void BackHome () {
        // Hide runs first, so the game is resumed and the panel closed before Home loads.
        Hide();
        Base.Instance.LoadScene("Home");
    }

}
