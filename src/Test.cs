using UnityEngine;
using UnityEngine.UI;
public class Test : MonoBehaviour {

	// Use this for initialization
	void Start () {
	    // With no scrollbar nothing is wired; each change is logged as an error and written to
	    // text.
	    if(scrollbar!=null)
        {
            scrollbar.onValueChanged.AddListener(onValueChanged);
        }

	}
    void onValueChanged(float value)
    {
        Debug.LogError( value);
        text.text = value.ToString();
    }
    public Text text;
    public Scrollbar scrollbar;
	// Update is called once per frame
	void Update () {
	
	}
}
