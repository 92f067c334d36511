/*
 * Builds one scene holding aspect-ratio scaling, mobile layout overrides, a canvas-order changer
 * and a button group, then checks each one under set screen sizes. Host.SetScreen supplies width,
 * height and dpi. MobileVersionChanges decides from the physical height whether the mobile flag is
 * set, and while it is set it applies its ToChange overrides during Build. DiferentAspectRatioFix
 * picks its scale again after each Host.Step.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScreenAdaptationTests : GameTest
{
    [Fact]
    public void ScalesByAspectSmallScreenLayoutCanvasOrderAndButtons()
    {
        Host.SetScreen(1920, 1080, 480); // 2.25 inches high
        RectTransform panel = null, title = null;
        Transform logo = null;
        Canvas canvas = null;
        Button[] buttons = null;
        MiniControllerTeam team = null;
        Host.Build(() =>
        {
            panel = new GameObject("Panel").AddComponent<RectTransform>();
            var fix = panel.gameObject.AddComponent<DiferentAspectRatioFix>();
            fix.Target = panel; fix.A169 = 1f; fix.A32 = 0.9f; fix.A43 = 0.8f;
            title = new GameObject("Title").AddComponent<RectTransform>();
            title.gameObject.AddComponent<Text>();
            logo = new GameObject("Logo").transform;
            new GameObject("Mobile").AddComponent<MobileVersionChanges>().GameObjectsToChange = new[]
            {
                new MobileVersionChanges.ToChange { Object = title.gameObject, ChangeScale = true, Scale = Vector3.one * 2,
                    ChangePosition = true, Position = new Vector2(5, 6), ChangeWidthHeight = true, WidhtHeight = new Vector2(300, 80),
                    ChangeMaxSize = true, MaxSize = 60 },
                new MobileVersionChanges.ToChange { Object = logo.gameObject, ChangeScale = true, Scale = Vector3.one * 3,
                    ChangePosition = true, Position = new Vector2(7, 8) },
            };
            canvas = new GameObject("Canvas").AddComponent<Canvas>();
            canvas.sortingOrder = 3;
            canvas.gameObject.AddComponent<ChangeCanvasOrderAtBegining>().C = canvas;
            buttons = new[] { new GameObject("B1").AddComponent<Button>(), new GameObject("B2").AddComponent<Button>() };
            team = canvas.gameObject.AddComponent<MiniControllerTeam>();
            team.Buttons = buttons;
        });
        // The overrides are already in place right after Build, before any frame has run.
        Assert.True(PPref.MobileVersion);
        Assert.Equal((Vector3.one * 2, new Vector2(5, 6), new Vector2(300, 80), 60),
            (title.localScale, title.anchoredPosition, title.sizeDelta, title.GetComponent<Text>().resizeTextMaxSize));
        // The plain Transform logo gets Position as localPosition with z 0. The RectTransform
        // title gets it as anchoredPosition, along with its size and the Text maximum font size.
        Assert.Equal((Vector3.one * 3, new Vector3(7, 8, 0)), (logo.localScale, logo.localPosition));

        Frames(0.1f);
        // The canvas order goes from 3 to 4 during the first frames. It is still 4 after the later
        // steps, so it is not raised again every frame.
        Assert.Equal(4, canvas.sortingOrder);
        // 1920x1080 is 16:9, so the A169 value of 1 is used.
        Assert.Equal(Vector3.one, panel.localScale);
        Host.SetScreen(1440, 960, 96);
        Host.Step();
        // 1440x960 is 3:2 and gives the A32 value 0.9; 1024x768 is 4:3 and gives the A43 value
        // 0.8.
        Assert.Equal(Vector3.one * 0.9f, panel.localScale);
        Host.SetScreen(1024, 768, 96);
        Host.Step();
        Assert.Equal(Vector3.one * 0.8f, panel.localScale);
        Assert.Equal(4, canvas.sortingOrder);

        team.Disable();
        // Disable and Enable switch interactable on both buttons in Buttons together.
        Assert.False(buttons[0].interactable || buttons[1].interactable);
        team.Enable();
        Assert.True(buttons[0].interactable && buttons[1].interactable);

        // The screen is still 1024x768 at 96 dpi, which is 8 inches high, so a new
        // MobileVersionChanges clears the mobile flag.
        Host.Build(() => new GameObject("Mobile2").AddComponent<MobileVersionChanges>()); // 8 inches: not mobile
        Assert.False(PPref.MobileVersion);
    }
}
