/*
 * Drives the Screenshot component with key presses and checks the JPEG files it writes. Each Key
 * press is followed by one Host.Step, so the key is seen in that frame. W and S step forward and
 * back through the resolutions and stop at each end. Alpha1 and Alpha2 jump to fixed entries, and
 * Alpha3 toggles Time.timeScale between 0 and 1. The frame header of each written file is then
 * parsed to confirm its pixel size for the orientation used.
 */
using System.IO;
using UnityEngine;
using Xunit;
using R = Screenshot.ResolutionsEnum;
using K = UnityEngine.KeyCode;

// Job 21: screenshots of the camera at the chosen device resolution.
public class ScreenshotTests : GameTest
{
    static void Key(K k) { Host.PressKey(k); Host.Step(); }
    /// <summary>
    /// Combines the byte at the index and the one after it into a 16-bit big-endian value, which is
    /// how JPEG stores sizes.
    /// </summary>
    static int BigEndian(byte[] b, int at) { return b[at] << 8 | b[at + 1]; }

    [Fact]
    public void KeysStepResolutionAndShotWritesJpegNamedForScene()
    {
        PPref.Language = "Italian";
        Host.SetScreen(800, 600, 96, new Resolution { width = 1024, height = 768 }, new Resolution { width = 640, height = 480 });
        Screenshot shot = null;
        Host.RegisterScene("Menu", () => shot = new GameObject("Main Camera", typeof(Camera)).AddComponent<Screenshot>());
        Host.LoadLevel("Menu");
        Host.Step();
        // Start is expected to log 640x480, the last resolution given to SetScreen, while the game
        // view size comes from the first, 1024x768.
        Assert.Contains(Debug.Logs, l => l.message == "640x480");
        Assert.Equal(new Vector2(1024, 768), Screenshot.GetMainGameViewSize());

        // W pressed twice at Ipad stays at Ipad, and S pressed twice at Iphone4 stays at Iphone4.
        // From Iphone5, Alpha1 gives Iphone6; from Iphone6P, Alpha2 gives Iphone6.
        foreach (var (key, res) in new[] { (K.W, R.Iphone5), (K.Alpha1, R.Iphone6), (K.W, R.Iphone6P), (K.W, R.Ipad),
            (K.W, R.Ipad), (K.S, R.Iphone6P), (K.Alpha2, R.Iphone6), (K.S, R.Iphone5), (K.S, R.Iphone4), (K.S, R.Iphone4) })
        {
            Key(key);
            Assert.Equal(res, shot.Resoluion);
        }
        Key(K.Alpha3);
        Assert.Equal(0f, Time.timeScale);
        Key(K.Alpha3);
        Assert.Equal(1f, Time.timeScale);

        // Portrait (the default) by Space at Iphone4, then landscape by TakeHiResShot at Iphone5.
        Key(K.Space);
        shot.Orientation = Screenshot.OrientationEnum.Landscape; shot.Resoluion = R.Iphone5;
        shot.TakeHiResShot(); Host.Step();
        foreach (var (res, w, h) in new[] { ("Iphone4", 640, 960), ("Iphone5", 1136, 640) })
        {
            // Files go under screenshots/<language>/<resolution>/ and are named with a counter and
            // the scene name, so each shot here is 1-Menu in its own folder.
            byte[] jpg = File.ReadAllBytes(Application.dataPath + "/screenshots/Italian/" + res + "/1-Menu.jpg");
            Assert.Equal(new byte[] { 0xFF, 0xD8 }, jpg[..2]);
            // The baseline frame header holds the height, then the width.
            int frame = System.Array.FindIndex(jpg, 2, i => i == 0xC0) - 1;
            // 0xFF 0xC0 starts the baseline frame. After it come a two-byte length and one
            // precision byte, so the height is at +5 and the width at +7: portrait Iphone4 reads
            // 640x960 and landscape Iphone5 reads 1136x640.
            Assert.Equal(0xFF, jpg[frame]);
            Assert.Equal((w, h), (BigEndian(jpg, frame + 7), BigEndian(jpg, frame + 5)));
        }
        Assert.Empty(Host.Exceptions);
    }
}
