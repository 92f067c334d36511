using UnityEngine;
using Xunit;

public class EngineSmokeTest : GameTest
{
    [Fact]
    public void PlayerPrefsStartClean() { Assert.False(PlayerPrefs.HasKey("Language")); }
}
