/*
 * Tweens from half a screen width to zero, then after one second plus delayToRight tweens on to
 * the left, fades the black background and deactivates the parent.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ChainTween : MonoBehaviour {

	public SybefenTweener tween;

	public SybefenTweener Scaletween;

	public float delayToRight;

	public GameObject blackBg;

	public void Start () {

		tween.tweenBegin = new Vector3 ((Screen.width / 2), 0, 0);
		tween.tweenFinish = Vector3.zero;
		tween.beginTween ();

		StartCoroutine (SybefenHelper.waitThenCallback (1, () => {

			goToRightTween();
		}));


	}

	public void goToRightTween(){

		StartCoroutine (SybefenHelper.waitThenCallback (delayToRight, () => {

			tween.tweenBegin = Vector3.zero;
			// At -4 times the screen width, a 1080-pixel-wide screen gives -4320.
			tween.tweenFinish = new Vector3 ((Screen.width * -4), 0, 0);
			tween.beginTween ();

			blackBg.GetComponent<Image> ().CrossFadeAlpha (0, 1, true);

			transform.localScale = Vector3.one;
			// The 1.2 seconds outlast the one-second alpha fade before the parent is hidden.
			StartCoroutine (SybefenHelper.waitThenCallback (1.2f, () => {

				transform.parent.gameObject.SetActive(false);
			}));

		}
		));
	}
}
