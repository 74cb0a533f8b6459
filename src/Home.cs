/*
 * Home menu. Start closes the help panel, restarts the music and wires the buttons. Both mode
 * buttons set Base.GameMode and load the Game scene, but endless mode only opens once an entry is
 * unlocked.
 */
using UnityEngine;
using UnityEngine.UI;

public class Home : MonoBehaviour {

    [Header("故事模式")]
    public Button StoryBtn;
    [Header("无尽模式")]
    public Button EndlessBtn;
    [Header("帮助按钮")]
    public Button HelpBtn;
    [Header("帮助面板")]
    public GameObject HelpPanel;

    private void Start () {
        HideHelp();

        AudioControl.Instance.StopMusic();
        AudioControl.Instance.PlayMusic("Music_Tomorrow");

        StoryBtn.onClick.AddListener(StartStoryGame);
        EndlessBtn.onClick.AddListener(StartEndlessGame);
        HelpBtn.onClick.AddListener(ShowHelp);
        // Tapping anywhere on the help panel closes it, because the panel itself carries a Button.
        HelpPanel.GetComponent<Button>().onClick.AddListener(HideHelp);

    }

    private void StartStoryGame () {
        Base.Instance.GameMode = Base.Story;

        LoadGame();
    }

    private void StartEndlessGame () {
        // Endless mode needs Doodling_0 unlocked in Base; otherwise a popup sends the player to
        // story mode and nothing loads.
        if (Base.Instance.GetDoodlingState("Doodling_0")) {
            Base.Instance.GameMode = Base.Endless;
            LoadGame();
        } else {
             PopupScript.Instance.Show("先玩故事模式解锁一些图鉴吧~");
        }
        
    }

    private void ShowHelp () {
        AudioControl.Instance.PlaySound("Sound_pop");
        HelpPanel.SetActive(true);
        // Calls showChap with 0 on the current Android activity through Unity's Java bridge.
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); 
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        string result = jo.Call<string>("showChap", 0);
    }

    private void HideHelp () {
         AudioControl.Instance.PlaySound("Sound_pop");
        HelpPanel.SetActive(false);
    }

    private void LoadGame () {
        Base.Instance.LoadScene("Game");

        // 显示广告
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); 
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        string result = jo.Call<string>("showChap", 0);
    }

}
