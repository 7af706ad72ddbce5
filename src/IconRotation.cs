/*
 * Spins a UI icon about z at speed degrees per second while the show_hide_root_ui message last
 * carried true; that message's argument must be a bool.
 */
using UnityEngine;
using UnityEngine.UI;
using U3DFrameWork;

public class IconRotation : MonoBehaviour {

    private Vector3 defaultEuler;
    private RectTransform rt;
    public float speed = 200f;

    private bool isStopRender = true;

    // Use this for initialization
    private void Start () {

        rt = this.GetComponent<RectTransform>();
        defaultEuler = rt.transform.eulerAngles;

        FacadeManager.instance.removeMessage("show_hide_root_ui", hundercall);
        FacadeManager.instance.subMessage("show_hide_root_ui", hundercall);
    }

    private void hundercall(object args)
    {
        isStopRender = (bool)args;
    }

    void Update () {
        if (!isStopRender)
        {
            return;
        }
        // E.g. 200 × 0.016 s turns about 3.2 degrees per frame at 60 fps, with z decreasing.
        defaultEuler.z -= Time.deltaTime * speed;

        transform.eulerAngles = defaultEuler;
    }
}
