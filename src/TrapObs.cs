/*
 * Obstacle block that is square or round, chosen with equal odds in Init, with the matching sprite
 * and collider enabled. It starts static with an empty image fill. SetFill adds to the fill, and
 * once the fill reaches 1 the body turns dynamic and gets a small upward push. SetSize reads the
 * shape chosen in Init, so Init must run first for the collider to match.
 */
using UnityEngine;
using UnityEngine.UI;

public class TrapObs : MapBlock
{
    [Header("方形碰撞体")]
    public BoxCollider2D _boxCollider;
    [Header("圆形碰撞体")]
    public CircleCollider2D _circleCollider;
    [Header("方形")]
    public Sprite RectSprite;
    [Header("圆形")]
    public Sprite CircleSprite;
    [Header("图片")]
    public Image img;
    private string Type;
    private const string _Circle = "Circle";
    private const string _Rect = "Rect";

    public override void Init(){
        base.Init();
        //必须设置刚体静止
        GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
        //随机

        if (Random.Range(0, 10) >= 5)
        {
            // Range(0, 10) yields 0 to 9, so the values 5 to 9 pick the square, a one-in-two
            // chance.
            Type = _Rect;
        }
        else
        {
            Type = _Circle;
        }
        ChangeImg();

        img.fillAmount = 0.0f;
    }

    private void ChangeImg(){
        if (Type == _Rect)
        {
            img.sprite = RectSprite;
            _circleCollider.enabled = false;
            _boxCollider.enabled = true;
           
        }else{
            img.sprite = CircleSprite;
            _circleCollider.enabled = true;
            _boxCollider.enabled = false;
           
        }
    }
    
    private void Run(){
        float v = img.fillAmount;
        v = v + 0.1f;
        img.fillAmount = v;
        if(v>=1){
            CancelInvoke("Run");
            GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
        }
    }

    public float GetFill()
    {
        return img.fillAmount;
    }

    public float SetFill(float num){
        img.fillAmount = img.fillAmount + num;

        // The upward push is added on every call once the fill is full, not only on the first one.
        if(img.fillAmount>=1){
            GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
            GetComponent<Rigidbody2D>().AddForce(Vector2.up*3);
        }
     
        return img.fillAmount;
    
    }

    public override void SetSize(float size, float H = 200.0f)
    {
        GetComponent<RectTransform>().sizeDelta = new Vector2(size, size);
        // The collider is 8 units smaller than the image: a size of 100 gives a 92x92 box or a
        // radius of 46.
        float NewSize = size-8;
        if (Type == _Rect){
            _boxCollider.size = new Vector2(NewSize, NewSize);
        }else{
            _circleCollider.radius = NewSize/2;
        }
    }

    public override string GetName()
    {
        return "TrapObs";
    }
}
