/*
 * Builds the catalogue once at scene start, creating one HandBookItem for each sprite key from
 * Base after the first two. The open and close buttons toggle its canvas.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HandBookScript : MonoBehaviour {

    [Header("打开按钮")]
    public Button HandbookBtn;
    [Header("关闭按钮")]
    public Button CloseBtn;
    [Header("HandbookCanvas")]
    public GameObject HandbookCanvas;

    /// <summary>
    /// Keys missing from this table get the fallback description in Init.
    /// </summary>
    private Dictionary<string, string> DoolingDescribe = new Dictionary<string, string>{
        {"Doodling_Heart", "这是一个爱心"},
        {"Doodling_Star", "这是一个五角星"},
        {"Doodling_0", "充满未知和恐惧"},
        {"Doodling_1", "那是个噩梦"},
        {"Doodling_2", "长痛不如短痛"},
    };

    [Header("Item预制体")]
    public GameObject ItemPrefab;
    [Header("容器")]
    public GameObject Container;

    private void Start () {

        // Init runs before Hide, so the items exist even while the canvas is hidden; Hide still
        // plays the pop sound at startup.
        Init();
        Hide();

        HandbookBtn.onClick.AddListener(Show);
        CloseBtn.onClick.AddListener(Hide);
        
    }

    // 初始化加载图鉴
    private void Init () {
        string[] _SpriteStr = Base.Instance.GetDoodlingSpiteStr();

        // 跳过前两个
        for (int i = 2; i < _SpriteStr.Length; ++i) {
            // Each item is parented to Container when it is created; the prefab must carry a
            // HandBookItem.
            var _item = Instantiate(ItemPrefab, Container.transform);
            string key = _SpriteStr[i];
            
            string name = Base.Instance.GetDoodlingName(key);

            string describe = "未知";
            if (DoolingDescribe.ContainsKey(key)) {
                describe = DoolingDescribe[key];
            }
            _item.GetComponent<HandBookItem>().Init(key, name, describe); 
        }
    }

    private void Show () {
        AudioControl.Instance.PlaySound("Sound_pop");
        HandbookCanvas.SetActive(true);
    }

    private void Hide () {
        AudioControl.Instance.PlaySound("Sound_pop");
        HandbookCanvas.SetActive(false);
    }

    private void Unlock () {
        
    }
}
