using UnityEngine;

public class curveRotation : MonoBehaviour {

    public AnimationCurve curve;
    public float speed;
	private float increment;
  private Transform thisTransform;
	// Use this for initialization
	void Start ()
  {
    thisTransform = GetComponent<Transform>();
    
	}

	// Update is called once per frame
	void Update ()
  {
    // increment runs from 0 to just over 1 and then wraps, so the curve's 0 to 1 range gives the Z
    // angle.
    increment += (speed*Time.deltaTime);
    thisTransform.rotation = Quaternion.Euler(90, 0, curve.Evaluate(increment));
    if(increment > 1)
    {
      increment = 0;
    }
	}
}
