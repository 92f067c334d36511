/*
 * Swaps the material on a set of skinned meshes between a day and a night version. It listens to
 * the static day/night events while enabled, and only if the selected character has night mode
 * unlocked.
 */
using UnityEngine;

public class GlowingMaterialChanger : MonoBehaviour
{
    public Material DayMaterial;
    public Material NightMaterial;

    public SkinnedMeshRenderer[] MeshRenderers;

    /// <summary>
    /// Tracks which material is applied, so repeated events of the same kind skip reassigning every
    /// renderer.
    /// </summary>
    private bool _nightMaterial;

    void NightMaterialChange()
    {
        // This check runs before the flag is touched, so while locked the flag keeps its last
        // value and no material changes.
        if (!Character.Selected.NightModeUnlocked)
            return;

        print("NIGHT MATERIAL");
        if (_nightMaterial)
        {
            return;
        }
        _nightMaterial = true;
        foreach (var renderer in MeshRenderers)
        {
            renderer.material = NightMaterial;
        }
    }

    void DayMaterialChange()
    {
        if (!Character.Selected.NightModeUnlocked)
            return;

        print("DAY MATERIAL");

        if (!_nightMaterial)
        {
            return;
        }

        _nightMaterial = false;
        foreach (var renderer in MeshRenderers)
        {
            renderer.material = DayMaterial;
        }

    }

    void OnEnable()
    {
        // Subscribing here and unsubscribing in OnDisable keeps the static events from calling
        // into a disabled or destroyed component.
        EventManagerNightDay.OnDay += DayMaterialChange;
        EventManagerNightDay.OnNight += NightMaterialChange;
    }

    void OnDisable()
    {
        EventManagerNightDay.OnDay -= DayMaterialChange;
        EventManagerNightDay.OnNight -= NightMaterialChange;
    }
}
