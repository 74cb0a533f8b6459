/*
 * Waits one second after Start, then loads the Home scene.
 */
using UnityEngine;

public class Main : MonoBehaviour {

    private void Start () {
        Invoke("LoadHome", 1f);
    }

    private void LoadHome () {
        Base.Instance.LoadScene("Home");
    }

	
}
