/*
 * Keeps this object's MeshRenderer hidden until the Animator AnimC, polled on layer 0 each frame,
 * plays a state tagged ShowTag, and hides it again whenever a HideTag state plays. Nothing runs
 * until a HideTag state has been seen once. Optional extra tags add a second hide and a second
 * show condition, and BoomerangDelay swaps the direct show for a timed on/off sequence in a
 * coroutine.
 */
using UnityEngine;
using System.Collections;

public class HideUntilAction : MonoBehaviour {
    public string HideTag = "Idle";
    public string ShowTag = string.Empty;
    public bool AnotherHideTagCheck;
    public string AnotherHideTag;
    public bool AnotherShowTagCheck;
    public string AnotherShowTag;
    public bool BoomerangDelay;
    public float BoomerangDelayTime;
    public float BoomerangDelayShowTime;
    public float BoomerangDelayShowTime2;
    public float BoomerangDelayShowTime3;

    public Animator AnimC;

    private MeshRenderer _meshRenderer;

    private bool _active;
    private bool _animationDone;
    private bool _reactive;


    void Start() {
        _meshRenderer = GetComponent<MeshRenderer>();
    }

    /// <summary>
    /// The renderer is fetched here as well because OnEnable runs before Start on first activation;
    /// every re-enable starts hidden.
    /// </summary>
    void OnEnable() {
        if (_meshRenderer == null)
            _meshRenderer = GetComponent<MeshRenderer>();
        _meshRenderer.enabled = false;
    }

    void Update () {
        // Latches _active the first time a HideTag state is seen; nothing clears it afterwards.
        if (AnimC.GetCurrentAnimatorStateInfo(0).IsTag(HideTag)) {
            _active = true;
        }

        if (!_active) {
            return;
        }

        //Alternative Hide
        if (AnotherHideTagCheck) {
            if (AnimC.GetCurrentAnimatorStateInfo(0).IsTag(AnotherHideTag)) {
                _animationDone = false;
                _reactive = false;
                _meshRenderer.enabled = false;
            }
        }
        

        //Hide Until
        if (AnimC.GetCurrentAnimatorStateInfo(0).IsTag(HideTag)) {
            // Clearing _animationDone re-arms the timed sequence for the next ShowTag state.
            _animationDone = false;
            _reactive = false;
            _meshRenderer.enabled = false;
        }

        //Show 
        else if (AnimC.GetCurrentAnimatorStateInfo(0).IsTag(ShowTag)) {
            if (BoomerangDelay) {
                // A state lasts many frames, so only its first frame starts BoomDelay; without the
                // flag one coroutine would start per frame.
                if (!_animationDone) {
                    _animationDone = true;
					Debug.Log("<color=red>?</color>");
                    StartCoroutine(BoomDelay());
                }
            } else {
                _meshRenderer.enabled = true;
            }
        }

        //Alternative Show
        if (AnotherShowTagCheck) {
            if (AnimC.GetCurrentAnimatorStateInfo (0).IsTag (AnotherShowTag) && !_reactive) {
                _meshRenderer.enabled = true;
				Debug.Log ("<color=yellow>HERE</color>");
            }
        }
	}

    /// <summary>
    /// With delays 0.5, 1, 0.2, 1 the renderer shows at 0.5s, hides at 1.5s, shows at 1.7s and
    /// hides at 2.7s. Nothing stops it, so it still finishes if a hide state plays meanwhile.
    /// </summary>
    IEnumerator BoomDelay() {
        yield return new WaitForSeconds(BoomerangDelayTime);
		Debug.Log ("<color=yellow>1</color>");
        _meshRenderer.enabled = true;
        yield return new WaitForSeconds(BoomerangDelayShowTime);
		Debug.Log ("<color=yellow>2</color>");
        _meshRenderer.enabled = false;
        yield return new WaitForSeconds(BoomerangDelayShowTime2);
		Debug.Log ("<color=yellow>2</color>");
        _meshRenderer.enabled = true;
        yield return new WaitForSeconds(BoomerangDelayShowTime3);
		Debug.Log ("<color=yellow>3</color>");
        _meshRenderer.enabled = false;
        
    }
}
