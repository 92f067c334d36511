using System;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

public class NightModeServerTests : GameTest
{
    // Steps frames while the real request runs, until the condition holds (at most 10 s of wall time).
    static bool Until(Func<bool> done)
    {
        for (int i = 0; i < 500 && !done(); i++) { Host.Step(); Thread.Sleep(20); }
        return done();
    }

    static bool NightMode(string name) { Character.Select(name); return Character.Selected.NightModeUnlocked; }

    [Fact]
    public void ServerStatusUnlocksMappedNightModes()
    {
        using (CharactersServer server = CharactersServer.Start(0))
        {
            Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + server.Port);
            try
            {
                Connect connect = Host.Build(() => { var c = new GameObject("Connect").AddComponent<Connect>(); c.SecondsAutoCheck = 1; return c; });
                Assert.True(Until(() => Debug.Logs.Any(l => l.message == "RESPONSE: 0")));
                connect.SendUnlockCharacter("Chupper");
                Assert.True(Until(() => NightMode("ti2")));
                Assert.False(NightMode("ac") || NightMode("mel2"));
                // An unlock the server got elsewhere for this device reaches the game at the next poll.
                server.Handle("/?action=unlock&key=" + SystemInfo.deviceUniqueIdentifier + "&character=floff");
                Assert.True(Until(() => NightMode("mel2")));
                Assert.True(Debug.Logs.Count(l => l.message.StartsWith("STATUSCHARACTERS->")) >= 2);
                Assert.Empty(Host.Exceptions);
            }
            finally { Environment.SetEnvironmentVariable("http_proxy", null); }
        }
    }
}
