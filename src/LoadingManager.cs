using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Class to load the levels
/// </summary>
public class LoadingManager : MonoBehaviour
{

    public Image Inner;
    public Image Outer;
    public Image Logo;
    public Sprite GermanyLogo;
    public Sprite AustriaLogo;
    public Sprite SwitzerlandLogo;
    public Sprite BelgiumLogo;
    public Sprite SpainLogo;
    float _end;
    float _origin;
    AsyncOperation _async;

    /// <summary>
    /// Awake, load the inner image and the level
    /// </summary>
    void Awake()
    {
        //Load the backGround Image
        BackEffect();
        //Star load the level
        StartCoroutine(Load());
    }

    /// <summary>
    /// Update, make a rotation in the inner image
    /// </summary>
    void Update()
    {
        // Rotates by a fixed 4.5 degrees per frame, so the speed depends on frame rate.
        Inner.transform.eulerAngles += new Vector3(0, 0, 4.5f);
    }

    /// <summary>
    /// Start the clock image with a swap effect
    /// </summary>
    void BackEffect()
    {
        // The direction flips on each pass, so the ring fills clockwise and then empties, looping
        // through OnComplete.
        Outer.fillClockwise = !Outer.fillClockwise;
        if (Outer.fillClockwise)
        {
            _end = 1;
            _origin = 0;
        }
        else
        {
            _end = 0;
            _origin = 1;
        }
        // The getter returns a fixed start, so each tween runs from _origin to _end over two
        // seconds.
        DOTween.To(() => _origin, value => Outer.fillAmount = value, _end, 2f)
            .SetEase(Ease.Linear)
            .OnComplete(BackEffect);
    }

    /// <summary>
    /// Load the scene with async
    /// </summary>
    /// <returns>Corroutine</returns>
    IEnumerator Load()
    {
        // The short delay lets the loading animation show before the load begins.
        yield return new WaitForSeconds(1.5f);
        _async = Application.LoadLevelAsync(LoadLevel.SceneName);
        yield return _async;
    }
}
