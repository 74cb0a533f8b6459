/*
 * Toast message that shows text for two seconds and survives scene loads. Each Show cancels the
 * pending hide, so the two seconds start again.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupScript : MonoBehaviour
{
    public static PopupScript Instance;
    [Header("文本")]
    public Text PopupText;

    
    void Awake(){
        Instance = this;
        DontDestroyOnLoad(this.gameObject);
    }
    
    void Start()
    {
        //初始为隐藏
        Hide();
    }

    public void Show(string t)
    {
        //清除之前的调用 
        CancelInvoke("Hide");
        print(t);
        //显示文本
        gameObject.SetActive(true);
        PopupText.text=t;
        //显示消息2s 
        Invoke("Hide", 2.0f);
    }

    ///隐藏
    void Hide()
    {
       gameObject.SetActive(false);
    }
}
