/*
 * Resizes its Image once in Start so it fills the canvas height. The width keeps the image's own
 * aspect ratio unless ScaleW takes the full canvas width instead. An optional child image is
 * resized and moved by the same proportions it had relative to the parent's original size.
 */
using UnityEngine;
using UnityEngine.UI;
public class ScaleImg : MonoBehaviour
{
    //不保持宽高比进行拉伸

    private Image _img;
    public  Canvas _Canvas;

    [Header("子元素")]
    public GameObject ChildImg;

    public bool ScaleW;

    
    void Start()
    {
        _img = GetComponent<Image>();

        //图片原始大小
        Vector2 ImgSize = _img.GetComponent<RectTransform>().sizeDelta;
        
        //原始宽高比
        float AspectRatio = ImgSize.x / ImgSize.y;

        //画布高度
        float CanvasHeight = _Canvas.gameObject.GetComponent<RectTransform>().sizeDelta.y;
        //画布宽度
        float CanvasWidth = CanvasHeight * AspectRatio;



        // With ScaleW set, the aspect ratio is dropped and the image is stretched to the full
        // canvas.
        if (ScaleW){
             CanvasWidth = _Canvas.gameObject.GetComponent<RectTransform>().sizeDelta.x;
            
        } 

        //设置子元素
        if(ChildImg!=null){
            //子图的大小以及 坐标
            Vector2 Child_ImgSize = ChildImg.GetComponent<RectTransform>().sizeDelta;
            Vector2 Child_ImgPosi = ChildImg.transform.localPosition;

            //子图大小比例
            float Child_Width = Child_ImgSize.x / ImgSize.x;
            float Child_Height = Child_ImgSize.y / ImgSize.y;
            float Child_PosiX = Child_ImgPosi.x / ImgSize.x;
            float Child_PosiY = Child_ImgPosi.y / ImgSize.y;

            // For example, a 200x100 image on a canvas 500 high becomes 1000 wide. A 50x20 child
            // at (40,10) then becomes 250x100 at (200,50).
            float _ImgWidth = CanvasWidth * Child_Width;
            float _ImgHeight = CanvasHeight * Child_Height;
            float _PosiX = CanvasWidth * Child_PosiX;
            float _PosiY = CanvasHeight * Child_PosiY;

            ChildImg.GetComponent<RectTransform>().sizeDelta = new Vector2(_ImgWidth, _ImgHeight);
            ChildImg.transform.localPosition = new Vector2(_PosiX, _PosiY);
        }
        // The parent is resized last because the child ratios above are taken from its original
        // size.
        _img.GetComponent<RectTransform>().sizeDelta = new Vector2(CanvasWidth, CanvasHeight);
    
    }

}
