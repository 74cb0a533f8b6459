/*
 * Progress bar whose fill width is the background width times a value clamped to 0..1. The
 * background width is read once in Start. Show resets the value to 0, and each Add raises it by
 * 0.01, so 100 calls fill the bar.
 */
using UnityEngine;
using UnityEngine.UI;
public class SprintScript : MonoBehaviour
{
    [Header("进度条")]
    public GameObject _Slider;
    [Header("背景")]
    public GameObject _SliderBg;
    [Header("进度")]
    public GameObject _SliderFill;

    private float Width;
    private float V;


	// Start is called before the first frame update
    void Start()
    {
        Width = _SliderBg.GetComponent<RectTransform>().sizeDelta.x;
        Hide();
    }
    
	//显示UI
	public void Show(){
        gameObject.SetActive(true);
        SetSlider(0.0f);
    }
    //隐藏UI
    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void Add(){
        SetSlider(V + 0.01f);
    }
    //改变宽度值
    public void SetSlider(float v)
    {
        float width = Width * v;
        // Clamps both the width and the stored value, so GetValue stays between 0 and 1.
        if(width>=Width){
            width = Width;
            v = 1.0f;
        }else if(width<0){
            width = 0f;
            v = 0f;
        }
        V = v;
        float height = _SliderFill.GetComponent<RectTransform>().sizeDelta.y;
        _SliderFill.GetComponent<RectTransform>().sizeDelta = new Vector2(width, height);
    }

	public float GetValue()
    {
        return V;
    }


}
