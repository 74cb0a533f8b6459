/*
 * Holds a scene-wide singleton that keeps the success and failure callbacks handed to ShowAdv.
 * Awake publishes the instance and then calls Bind.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class AdvScript : MonoBehaviour
{
    //两个委托予定义
    public delegate void AdSuccessCallback();
    public delegate void AdFailCallback();


    public static AdvScript Instance;

    //保存成功回调
    private AdSuccessCallback _SuccessCallback;
    private AdFailCallback _FailCallback;

    private void Awake()
    {
        Instance = this;

        Bind();
    }

    /// <summary>
    /// A null argument keeps whatever callback an earlier call stored, so old callbacks stay in
    /// place.
    /// </summary>
    public void ShowAdv(string Id, AdSuccessCallback successFunc = null, AdFailCallback failFunc = null)
    {
        if (successFunc != null)
        {
            _SuccessCallback = successFunc;
        }
        if (failFunc != null)
        {
            _FailCallback = failFunc;
        }

    }

    /// 绑定回调
    public void Bind()
    {
    }

    public void PreloadAd()
    {

    }
}
