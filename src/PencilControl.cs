/*
 * Animates a pencil between two local heights, moving one unit per repeating call. WriteDown
 * lowers it to the writing height and Lift raises it to the lifted height. Each of them stores an
 * optional callback that MovePencil runs once at the target, after which the repeating call is
 * cancelled. MoveType is shared state, so the latest call decides the direction.
 */
using UnityEngine;

public class PencilControl : MonoBehaviour
{
    [Header("铅笔")]
    public GameObject Pencil;
    [Header("影子")]
    public GameObject Shadow;

    private Vector2 LiftPosi;
    private Vector2 WritePosi;
    private string MoveType;

    //写函数
    private WriteFunc _WriteFunc;
    //抬函数
    private LiftFunc _LiftFunc;

    
    
    private void Start()
    {
        // The pencil starts lifted at y 20 and writes at y -30, so a full stroke takes 50 one-unit
        // steps.
        LiftPosi = new Vector2(0, 20);
        WritePosi = new Vector2(0, -30);
        Pencil.transform.localPosition = LiftPosi;
    }

    public void Stop(){
        // Cancels every Invoke on this component, including a pencil move in progress, without
        // running its callback.
        CancelInvoke();
    }

    public void WriteDown(WriteFunc f = null ){
        MoveType = "Write";
        _WriteFunc = f;
        // Calling this during a move adds another repeating call, and the single CancelInvoke at
        // the end removes all of them.
        InvokeRepeating("MovePencil", 0, 0.001f);
    }
    public void Lift(LiftFunc f = null)
    {
        MoveType = "Lift";
        _LiftFunc = f;
        InvokeRepeating("MovePencil", 0, 0.001f);
    }

    //移动铅笔
    private void MovePencil()
    {
        //获得铅笔向量
        Vector2 v = Pencil.transform.localPosition;
        if (MoveType == "Write")
        {
            // The pencil moves down until y is at or below -30, and the callback fires on the call
            // after that.
            if (v.y > WritePosi.y)
            {
                v.y -= 1f;
                Pencil.transform.localPosition = v;
            }
            else
            {
                if (_WriteFunc != null)
                {
                    _WriteFunc();
                }

                CancelInvoke("MovePencil");
            }
        }
        else {
            if (v.y < LiftPosi.y)
            {
                v.y += 1f;
                Pencil.transform.localPosition = v;
            }
            else
            {
                if (_LiftFunc != null)
                {
                    _LiftFunc();
                }

                CancelInvoke("MovePencil");
            }


        }
        
    }



    public delegate void WriteFunc();
    public delegate void LiftFunc();
}
