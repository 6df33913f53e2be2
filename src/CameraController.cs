/*
 * Chase camera rig: when LateCamUpdate is called, this object eases toward a point above and
 * behind the target and turns to face the target's heading.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    public Transform target;
    private Vector3 smoothPosREF, smoothRotREF;
    public float smoothStepPos, smoothStepRot;
    public Vector3 mainOffset;
    public  Transform CamTrans;
    Transform thisTrans;
    float SmoothHeight;

    [SerializeField]
    private float distance = 10f;
    [SerializeField]
    private float height = 5f;
    // Use this for initialization
    void  Start()
    {
        CamTrans = FindObjectOfType<Camera>().transform;
        thisTrans = transform;

    }

   /// <summary>
   /// Not a Unity message, so it runs only when invoked; with no target it leaves the rig
   /// untouched.
   /// </summary>
   public void LateCamUpdate()
    {
        if (!target)
            return;

        smoothStepPos = Mathf.Abs(smoothStepPos);
        // Height uses this rig's own up axis, distance the target's forward axis.
        Vector3 targetPos = target.position + transform.up * height - target.forward * distance;
        thisTrans.position = Vector3.SmoothDamp(transform.position + mainOffset, targetPos, ref smoothPosREF, smoothStepPos * Time.deltaTime);
        
        Quaternion targetRot = Quaternion.LookRotation(target.forward);
        thisTrans.rotation = Quaternion.Slerp(thisTrans.rotation, targetRot, Time.deltaTime * smoothStepRot);
        
        
    }

   
}
