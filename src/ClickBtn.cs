using UnityEngine;

public class ClickBtn : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        
    }

    /// <summary>
    /// Intended for use as a UI button OnClick target.
    /// </summary>
    public void OpenMenu()
    {
        HUDScript.Instance.Show();
    }
}
