/*
 * On trigger entry, calls functionName on every TargetListners object through SendMessage, passing
 * the entering collider's tag.
 */
using UnityEngine;

public class TriggerNotifer : MonoBehaviour {

	public GameObject[] TargetListners;
    public string functionName;
	// Use this for initialization
	void Start () {
      // A Collider on this object is required. A non-trigger collider is logged and switched to a
      // trigger.
      Collider mCollider =  transform.GetComponent<Collider>();
      if(!mCollider.isTrigger)
      {
        Debug.LogError("Automaticall setting collider to trigger/plz set it to trigger for gameobject "+ gameObject.name);
        mCollider.isTrigger = true;
      }

	}
	 void OnTriggerEnter(Collider collider)
     {
         foreach(GameObject eachlistner in TargetListners)
         {
                eachlistner.SendMessage(functionName, collider.tag);
         }

     }

	
}
