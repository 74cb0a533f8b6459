/*
 * Fills one catalogue entry from the state Base stores for a key. An unlocked entry shows its
 * picture, name and description; a locked one shows the same sprite and the distance needed to
 * unlock it.
 */
using UnityEngine;
using UnityEngine.UI;

public class HandBookItem : MonoBehaviour {

    [Header("已解锁")]
    public GameObject UnlockObj;
    [Header("未解锁")]
    public GameObject LockObj;
    [Header("图片")]
    public Image _img;
    [Header("未解锁图片")]
    public Image _LockImg;
    [Header("name")]
    public Text _name;
    [Header("描述")]
    public Text _describe;
    [Header("解锁距离文本")]
    public Text _distanceText;


    public void Init (string key, string name, string describe) {
        bool unlock = Base.Instance.GetDoodlingState(key);
        Sprite _sprite = Base.Instance.GetDoodlingSprite(key);
        if (unlock) {
            LockObj.SetActive(false);
            _img.sprite = _sprite;
            _name.text = name;
            _describe.text = describe;
            // The description is filled in but left hidden.
            _describe.gameObject.SetActive(false);
        } else {
            _LockImg.sprite = _sprite; 
            int LockDistance = Base.Instance.GetDoodlingDistance(key);
            // With a distance of 500 the text reads 逃离500CM 解锁.
            _distanceText.text = "逃离" + LockDistance + "CM 解锁";
        }

        
    }
    
}
