using UnityEngine;

public class DontDestory : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Only the object this script sits on, with its children, survives scene loads.
        DontDestroyOnLoad(gameObject);
    }

}
