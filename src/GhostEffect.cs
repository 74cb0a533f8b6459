/*
 * Leaves a trail of afterimages behind the Ghost object. While running, Update reuses or builds an
 * image copy every 0.1 seconds and hands it to Game. On a separate timer it asks Game to drop one
 * every IntervalTime seconds. Both timers pause while Game reports it is not in play.
 */
using UnityEngine;
using UnityEngine.UI;

public class GhostEffect : MonoBehaviour {

    [Header("容器")]
    public GameObject Container;
    [Header("残影主体")]
    public GameObject Ghost;
    [Header("残影图片")]
    public Sprite Img;
    [Range(0, 2)]
    public float IntervalTime;

    private bool IsRun = false;
    private float _time = 0f;
    private float RemoveTime = 0f;


    /// <summary>
    /// Resetting _time delays the first copy until 0.1 seconds after each start.
    /// </summary>
    public void StartRun () {
        IsRun = true;
        _time = 0f;
    }
    public void StopRun () {
        IsRun = false;
    }

    private void Create () {
        // A pooled object keeps the sprite, parent and size it was built with; only its position
        // and rotation are refreshed below.
        GameObject ghost = Game.Instance.GetGhostPoolObj();
        if (ghost == null) {
            ghost = new GameObject();

            Image image = ghost.AddComponent<Image>();

            ghost.transform.SetParent(Container.transform);
            image.sprite = Img;
            ghost.transform.localScale = Ghost.transform.localScale;
            ghost.GetComponent<RectTransform>().sizeDelta = Ghost.GetComponent<RectTransform>().sizeDelta;
        }
        ghost.transform.position = Ghost.transform.position;
        ghost.transform.rotation = Ghost.transform.rotation;

        Game.Instance.AddGhostEffect(ghost);
    }

    private void Update () {
        if (!Game.Instance.GetGameState()) {
            return;
        }
        RemoveTime += Time.deltaTime;
        // With IntervalTime 0.5 and the trail running, about five copies are added per removal; at
        // 0 a removal happens every frame.
        if (RemoveTime >= IntervalTime) {
            Game.Instance.RemoveGhostEffect();
            RemoveTime = 0;
        }
        if (!IsRun) {
            return;
        }
        _time += Time.deltaTime;
        if (_time >= 0.1f) {
            Create();
            _time = 0f;
        }
    }

}
