using UnityEngine;

/// <summary>
/// Texture manager
/// Manage the material of a character
/// </summary>
public class TextureManager : MonoBehaviour
{
    public SkinnedMeshRenderer[] parts;
    public Material[] materials;
    public Material[] NightMaterial;
    public int[] idxPartsMaterials;
    private int _index;
    private bool _nightMaterial;

    /// <summary>
    /// Change the texture of the character on runtime
    /// </summary>
    /// <param name="index">Texture index</param>
    public void ChangeTexture(int index)
    {
        _index = index;
        // index must be valid for materials and, for later night switches, for NightMaterial.
        foreach (SkinnedMeshRenderer part in parts)
        {
            part.material = _nightMaterial ? NightMaterial[index] : materials[index];
        }
    }

    /// <summary>
    /// Assign the night materials
    /// </summary>
    private void NightMaterialChange()
    {
        // The flag prevents reassigning materials when the same event repeats.
        if (_nightMaterial)
        {
            return;
        }
        _nightMaterial = true;
        foreach (SkinnedMeshRenderer part in parts)
        {
            part.material = NightMaterial[_index];
        }
    }

    /// <summary>
    /// Assign the day materials
    /// </summary>
    private void DayMaterialChange()
    {
        if (!_nightMaterial)
        {
            return;
        }
        _nightMaterial = false;
        foreach (SkinnedMeshRenderer part in parts)
        {
            part.material = materials[_index];
        }
    }

    /// <summary>
    /// On enable, suscribe the materials
    /// </summary>
    private void OnEnable()
    {
        // Subscribed in OnEnable and removed in OnDisable so a disabled or destroyed character
        // never receives static events.
        EventManagerNightDay.OnDay += DayMaterialChange;
        EventManagerNightDay.OnNight += NightMaterialChange;
    }

    /// <summary>
    /// On Disable, unsuscribe the materials
    /// </summary>
    private void OnDisable()
    {
        EventManagerNightDay.OnDay -= DayMaterialChange;
        EventManagerNightDay.OnNight -= NightMaterialChange;
    }
}
