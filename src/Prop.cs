/*
 * Collectible map block whose id, 0 or 1, is picked in Init unless DefaultPropID fixes it. A
 * static counter shared by all props counts id-0 props in a row. Once that counter reaches a
 * randomly drawn 5, 6 or 7, the next random prop becomes id 1 and the counter resets. Touching a
 * Role reports the prop to Game once.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Prop : MapBlock
{
    public static int CreteProp0Count=0;
    [Header("默认ID 0爱心 1无敌")]
    public int DefaultPropID = -1;
    private bool IsEat;
    public bool UnRemove;
    [Header("道具图片")]
    public List<Sprite> Imgs; //道具图片
    private Image _img;
    private int PropID;

    void Awake()
    {
        _img = GetComponent<Image>();
    }

    void Start()
    {
        
    }

    public override void Init(){

       IsEat = false;
        int _PropID = -1;
        //如果这个道具有默认道具
        if(DefaultPropID != -1){
            _PropID = DefaultPropID;
        }else{
            //5,6,7
            int CreteCountNum = Random.Range(5, 8);
            if(CreteProp0Count >= CreteCountNum)
            {
                _PropID = 1;
            }else{
                _PropID = 0;
            }
        }
        

        
        //设置道具
        SetProp(_PropID);

    }

    private void SetProp(int id)
    {

        // Fixed ids also pass through here, so they raise or reset the shared count as well.
        PropID = id;
        if (id == 0)
        {
            
            CreteProp0Count++;
            _img.sprite = Imgs[0];
        }
        else
        {
            CreteProp0Count = 0;
            _img.sprite = Imgs[1];
        }

    }
    //被吃掉
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Ignores contacts after the first one, so Game gets a single pickup per Init.
        if(IsEat){
            return;
        }
        if (collision.gameObject.tag == "Role")
        {
            IsEat = true;
            Game.Instance.GetProp(gameObject, PropID);
        }
    }
    
    public override string GetName(){
        return "Prop";
    }
}
