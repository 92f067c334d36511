using Holoville.HOTween;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Life Controller
/// </summary>
public class LifeController : MonoBehaviour
{
    public Text LifeText;
    public Image LifeImage;
    [HideInInspector]
    public float HitDamage = 100;

    /// <summary>
    /// On Update, set life of the characters
    /// </summary>
    private void Update()
    {
        // HitDamage holds remaining life on a 0 to 100 scale, so 60 fills the bar to 0.6 and shows
        // "60".
        LifeImage.fillAmount = HitDamage / 100;
        LifeText.text = (LifeImage.fillAmount * 100).ToString("F0");
    }

    /// <summary>
    /// Play damage animation
    /// </summary>
    /// <param name="damage">Damage received</param>
    public void Hit(float damage)
    {
        var _tParams = new TweenParms();
        // The target is computed from the current value, so a second hit during the tween starts
        // from a value partway through the first, not from its end.
        _tParams.Prop("HitDamage", HitDamage - damage);
        _tParams.Ease(EaseType.EaseOutExpo);
        // HOTween tweens the public field by name, so renaming HitDamage breaks this call.
        HOTween.To(this, 3f, _tParams);
    }
}
