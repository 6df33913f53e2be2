using UnityEngine;

/// <summary>
/// Moves this object's anchored position from tweenBegin to tweenFinish over tweenTime seconds.
/// It plays each time it is enabled and on beginTween, and when it finishes it sends OnComplete
/// upwards to whoever wants to know.
/// </summary>
public class AceTweener : MonoBehaviour
{
    public Vector3 tweenBegin;
    public Vector3 tweenFinish;
    public float tweenTime = 0.5f;
    RectTransform rect;
    float elapsed;
    bool isPlaying;

    void OnEnable()
    {
        beginTween();
    }

    public void beginTween()
    {
        rect = GetComponent<RectTransform>();
        elapsed = 0;
        isPlaying = true;
        rect.anchoredPosition = tweenBegin;
    }

    void Update()
    {
        if (!isPlaying)
            return;
        elapsed += Time.deltaTime;
        rect.anchoredPosition = Vector3.Lerp(tweenBegin, tweenFinish, elapsed / tweenTime);
        if (elapsed >= tweenTime)
        {
            isPlaying = false;
            SendMessageUpwards("OnComplete", SendMessageOptions.DontRequireReceiver);
        }
    }
}
