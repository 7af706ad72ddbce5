using UnityEngine;
using U3DFrameWork;
using Games;

public class UIControl : MonoBehaviour {

	// Use this for initialization
	void Start () {

       // uiControlGroupParent must be assigned before Start, when the control canvas is created
       // under it.
       GameObject observerObject1= ResourcesCacheManager.instance().CreateWithGameObject(DriveInfo.PATH_UI,"UI_PlayerControlCanvas");
       observerObject1.transform.parent = uiControlGroupParent.transform;
    }
    public GameObject uiControlGroupParent;
	// Update is called once per frame
	void Update () {

	}
}
