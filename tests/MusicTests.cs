/*
 * Checks that Music keeps a single playing music object across repeated Menu loads and tweens its
 * volume down and back up.
 */
using UnityEngine;
using Xunit;

// Job 17: music.
public class MusicTests : GameTest
{
    [Fact]
    public void OneMusicSurvivesSceneLoadsAndItsVolumeTweens()
    {
        var song = (AudioClip)Resources.Load("Sounds/ButtonSound");
        Host.RegisterScene("Menu", () =>
        {
            var go = new GameObject("Music") { tag = "Music" };
            go.AddComponent<AudioSource>();
            go.AddComponent<Music>().PrireraSong = song;
        });
        Host.LoadLevel("Menu");
        var source = Music.Instance.GetComponent<AudioSource>();
        Assert.True(source.isPlaying);
        Assert.Equal(0.8f, source.volume);
        Assert.Same(song, source.clip);
        // Loading Menu again builds a second tagged music object. After one step only the first
        // one remains.
        Host.LoadLevel("Menu");
        Host.Step();
        Assert.Equal(new[] { source.gameObject }, GameObject.FindGameObjectsWithTag("Music"));

        // The volume falls from 0.8 to 0.05 in about 2 s. At 1 s it is near 0.425, the midpoint of
        // the two.
        Music.VolumeDown();
        Frames(1);
        Assert.Equal(0.425f, source.volume, 0.02f);
        Frames(1.1f);
        Assert.Equal(0.05f, source.volume);
        Music.VolumeUp();
        Frames(2.1f);
        Assert.Equal(0.8f, source.volume);
        Music.Mute = false;
        Assert.False(Music.Mute);
        // Setting Mute to true does not stop the source from playing.
        Music.Mute = true;
        Assert.True(source.isPlaying);
        Assert.Empty(Host.Exceptions);
    }
}
