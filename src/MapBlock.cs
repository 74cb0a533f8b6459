/*
 * Base map piece with overridable Init, SetSize and GetName; its width is read from, and its size
 * written to, the RectTransform's sizeDelta.
 */
using UnityEngine;

public class MapBlock : MonoBehaviour {

    public virtual void Init () {
        
    }

    public float GetWidth () {
         return this.GetComponent<RectTransform>().sizeDelta.x;
    }

    public virtual void SetSize (float size, float H = 5) {
        this.GetComponent<RectTransform>().sizeDelta = new Vector2(size, H);
    }

    public virtual string GetName () {
        return "MapBlock";
    }

}
