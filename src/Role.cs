/*
 * Player character that collects Brush objects on contact, hides on death and can be revived at a
 * given position. It also keeps two timed flags. Invincibility turns on at once, and when switched
 * off it stays true for one more second. The speed boost pushes the body right, and when cancelled
 * with the default flag it ends half a second later.
 */
using UnityEngine;
using UnityEngine.UI;

public class Role : MonoBehaviour
{
    [Header("感叹号")]
    public GameObject Surprised;
    [Header("溅落")]
    public Sprite SplashDownSprite;

    //是否处于无敌状态
    private bool Invincible;
    //是否增加了 速度
    private bool AddSpeedState;
   
    private void Start()
    {
        Surprised.SetActive(false);
    }
    
    public void RoleSurprised(){

        Surprised.SetActive(true);
        Invoke("HideRoleSurprised", 0.2f);
        
    }

    private void HideRoleSurprised(){

        Surprised.SetActive(false);
    }

    public void ShowRole(){
        gameObject.SetActive(true);
        //隐藏感叹号
        Surprised.SetActive(false);
        //显示图片
        GetComponent<Image>().fillAmount = 1;
    }

    private void OnCollisionEnter2D(Collision2D collision){
        if(collision.gameObject.tag=="Brush"){
            collision.gameObject.GetComponent<Brush>().Collect();
        }
    }

    public void Die(){
        gameObject.SetActive(false);
    }

    public void Revive(Vector2 revivePosi){
        gameObject.SetActive(true);
        gameObject.GetComponent<RectTransform>().localPosition = revivePosi;
    }
    //设置小怪无敌
    public bool GetInvincible(){
        return Invincible;    
    }

    public void SetInvincible(bool state){
        if(state){
            Invincible = state;
            // Cancels a pending switch-off, so turning invincibility back on within the grace
            // second keeps it active.
            CancelInvoke("DisableInvincible");
            GetComponent<GhostEffect>().StartRun();
        }else{
            GetComponent<GhostEffect>().StopRun();
            // The ghost effect stops now, but Invincible stays true for one more second, and
            // Obstacle still yields during that time.
            Invoke("DisableInvincible", 1.0f);
        }
            
    }
    private void DisableInvincible(){
        Invincible = false;
    }

    #region 增加速度
    public void AddSpeed(){
        SetAddSpeedState(true);
        CancelInvoke("SetAddSpeedStateToFalse");
        GetComponent<GhostEffect>().StartRun();
        //如果当前位置 小于-0.5f;
        if (GetComponent<Rigidbody2D>().transform.localPosition.x<-0.5)
        {
            // Adds a small push of 5 only when the role sits left of local x -0.5.
            GetComponent<Rigidbody2D>().AddForce(Vector2.right * 5.0f);
        }
        if (Game.Instance.IsCollisionBoundary)
        {
            // Adds a much larger push of 200 when Game reports the role against the boundary, and
            // both pushes can apply in the same call.
            GetComponent<Rigidbody2D>().AddForce(Vector2.right * 200.0f);
        }
        
    }

    public void CancelAddSpeed(bool flag = true)
    {
        if(flag){
            GetComponent<GhostEffect>().StopRun();
            // The flag clears after 0.5 s, and an AddSpeed within that time cancels the delay and
            // keeps the boost on.
            Invoke("SetAddSpeedStateToFalse", 0.5f);
        }else{
            // Passing false clears the flag at once and leaves the ghost effect running.
            SetAddSpeedState(false);
        }
        
    }

    
   
    private void SetAddSpeedStateToFalse()
    {
        SetAddSpeedState(false);
    }

    private void SetAddSpeedState(bool v =false)
    {
        AddSpeedState = v;
    }

    public bool GetAddSpeedState()
    {
        return AddSpeedState;
    }
    #endregion
    public void SplashDown(){
        GetComponent<Image>().sprite = SplashDownSprite;
        GetComponent<RectTransform>().rotation = Quaternion.Euler(0,0,0);
        // Resets the rotation and gives the splash sprite a fixed 120 by 120 size.
        GetComponent<RectTransform>().sizeDelta = new Vector2(120.0f, 120.0f); 

    }
}
