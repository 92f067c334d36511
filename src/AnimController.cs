/*
 * Moves a character from its Animator's state. While the base layer's current state carries one of
 * the configured tags, a delayed DOTween move shifts the character along x. A state tagged
 * FinalTag tweens it back to its starting position. Each finished tween calls EnableButtons on the
 * scan controller found by tag, which turns back on the buttons that controller disabled when it
 * fired a trigger.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;

public class AnimController : MonoBehaviour
{
    [System.Serializable]
    public class AnimClass
    {
        public string Tag;
        public float MoveForward;
        public float MoveTime;
        public float DelayTime;

        [HideInInspector]
        public bool Used;
    }

    public AnimClass[] AnimationsBehaviour;
    public string FinalTag;
    public float EffectTime = 0.5f;
    public float TimeToReset;

    private Animator _anim;
    private CharacterAnimationsScanController _controller;

    /// <summary>
    /// Local position captured in Awake; the space key and the FinalTag reset both return the
    /// character here.
    /// </summary>
    private Vector3 _initPos;
    private bool _resetPos;

    void Awake()
    {
        _controller = GameObject.FindGameObjectWithTag("AnimController").GetComponent<CharacterAnimationsScanController>();
        _anim = GetComponent<Animator>();
        _initPos = transform.localPosition;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            transform.localPosition = _initPos;
        }

        foreach (var animation in AnimationsBehaviour)
        {
            if (_anim.GetCurrentAnimatorStateInfo(0).IsTag(animation.Tag))
            {
                // Used latches per entry, so only one coroutine starts per visit to the tagged
                // state; it clears once the state loses that tag.
                if (animation.Used)
                    return;

                StartCoroutine(MoveForward(animation.MoveForward, animation.MoveTime, animation.DelayTime));

                animation.Used = true;
            }
            else
            {
                animation.Used = false;
            }
        }

        if (_anim.GetCurrentAnimatorStateInfo(0).IsTag(FinalTag))
        {
            if (_resetPos)
                return;

            StartCoroutine(ResetPos());

            _resetPos = true;
        }
        else
        {
            _resetPos = false;
        }
    }

    IEnumerator ResetPos()
    {
        yield return new WaitForSeconds(TimeToReset);

        transform.DOLocalMove(_initPos, EffectTime).SetEase(Ease.OutSine).OnComplete(() => _controller.EnableButtons());
    }

    IEnumerator MoveForward(float moveValue, float moveTime, float delayTime)
    {
        yield return new WaitForSeconds(delayTime);

        // moveValue is an absolute local x, not an offset; y is kept, and z becomes 0 through the
        // Vector2 conversion.
        transform.DOLocalMove(new Vector2(moveValue, transform.localPosition.y), moveTime).SetEase(Ease.OutSine).OnComplete(() => _controller.EnableButtons());
    }
}
