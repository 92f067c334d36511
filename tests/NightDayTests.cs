/*
 * NightDayController switches the lights and both button sprites. GlowingMaterialChanger and
 * TextureManager swap the character's materials, and ActivateNgithDayContorller turns an object on
 * one step after the scene starts. One test switches with the N and D keys. The other checks that
 * without night mode the night button stays locked, and that a disabled controller ignores
 * OnNightChange when it is raised directly.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Job 14: night and day in a scene with the controller, its buttons and lights, and a character whose
// materials follow EventManagerNightDay's events.
public class NightDayTests : GameTest
{
    NightDayController nd;
    SkinnedMeshRenderer glow, skin;
    GameObject later;
    /// <summary>
    /// Kept static so the assertions compare against the very materials handed to the components.
    /// </summary>
    static readonly Material DayGlow = new Material(), NightGlow = new Material(), Day1 = new Material(), Night1 = new Material();

    void BuildScene(bool nightModeUnlocked)
    {
        Character.Select("ti");
        // Night mode is unlocked before Build because the night button's state is already set when
        // Build returns.
        if (nightModeUnlocked) Character.UnlockNightMode("ti");
        Host.Build(() =>
        {
            nd = new GameObject("NightDay").AddComponent<NightDayController>();
            nd.DayLight = new GameObject("DayLight");
            nd.NightLight = new GameObject("NightLight");
            nd.DayButton = new GameObject("Day").AddComponent<Button>(); nd.DayButton.image = nd.DayButton.gameObject.AddComponent<Image>();
            nd.NightButton = new GameObject("Night").AddComponent<Button>(); nd.NightButton.image = nd.NightButton.gameObject.AddComponent<Image>();
            nd.DayActivated = new Sprite(); nd.DayDesactivated = new Sprite(); nd.NightActivated = new Sprite();
            nd.NightDesactivated = new Sprite(); nd.NightLocked = new Sprite();

            var ti = new GameObject("Ti");
            glow = new GameObject("Glow").AddComponent<SkinnedMeshRenderer>();
            skin = new GameObject("Skin").AddComponent<SkinnedMeshRenderer>();
            var g = ti.AddComponent<GlowingMaterialChanger>();
            g.DayMaterial = DayGlow; g.NightMaterial = NightGlow; g.MeshRenderers = new[] { glow };
            var t = ti.AddComponent<TextureManager>();
            t.parts = new[] { skin }; t.materials = new[] { new Material(), Day1 }; t.NightMaterial = new[] { new Material(), Night1 };
            // Applies the materials at index 1, so Day1 is on now and Night1 is what night swaps
            // in.
            t.ChangeTexture(1);

            later = new GameObject("Later");
            // Starts inactive. The activator turns it on after one step.
            later.SetActive(false);
            new GameObject("Activator").AddComponent<ActivateNgithDayContorller>().NgithGameObject = later;
        });
    }

    /// <summary>
    /// Night means the night light is on and the day light is off at the same time.
    /// </summary>
    bool Night { get { return nd.NightLight.activeSelf && !nd.DayLight.activeSelf; } }

    [Fact]
    public void KeysSwitchLightsButtonSpritesAndMaterials()
    {
        BuildScene(true);
        Assert.False(Night);
        Assert.Same(nd.DayActivated, nd.DayButton.image.sprite);
        Assert.True(nd.NightButton.interactable);
        Assert.False(later.activeSelf);
        Host.Step();
        Assert.True(later.activeSelf);

        // N takes effect on the next step and changes both lights, both button sprites, the glow
        // material and the skin material.
        Host.PressKey(KeyCode.N);
        Host.Step();
        Assert.True(Night);
        Assert.True(nd.NightButton.image.sprite == nd.NightActivated && nd.DayButton.image.sprite == nd.DayDesactivated);
        Assert.True(glow.material == NightGlow && skin.material == Night1);

        Host.PressKey(KeyCode.D);
        Host.Step();
        Assert.False(Night);
        Assert.True(nd.NightButton.image.sprite == nd.NightDesactivated && nd.DayButton.image.sprite == nd.DayActivated);
        Assert.True(glow.material == DayGlow && skin.material == Day1);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void NightIsLockedWithoutNightModeAndADisabledControllerIgnoresEvents()
    {
        BuildScene(false);
        // Without night mode the night button is disabled and shows its locked sprite. Pressing D
        // does not change that.
        Assert.False(nd.NightButton.interactable);
        Assert.Same(nd.NightLocked, nd.NightButton.image.sprite);
        Host.PressKey(KeyCode.D);
        Host.Step();
        Assert.Same(nd.NightLocked, nd.NightButton.image.sprite);
        // Pressing D here assigns no day sprite.
        Assert.Null(nd.DayButton.image.sprite);

        // Raising the night event directly while the controller is disabled leaves the sprite as
        // it was.
        nd.enabled = false;
        EventManagerNightDay.OnNightChange();
        Assert.Same(nd.NightLocked, nd.NightButton.image.sprite);
    }
}
