using UnityEngine;

public class uiAnchorPositionTest : MonoBehaviour {

    public RectTransform rect;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	    
        // Logs every frame; rect must be assigned.
        Debug.Log(rect.anchoredPosition);
	}
}
