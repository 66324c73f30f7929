// The network layer, the server messages and the game-server stand-in.
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class NetworkTests
{
    /// <summary>
    /// Creates a GetNetTime object, listens for its result event and sends the request. The
    /// nullable stays null if no result comes within ten seconds, so callers can tell no answer
    /// from a false one.
    /// </summary>
    private static bool? AskNetTime()
    {
        new GameObject("NetTime").AddComponent<GetNetTime>();
        bool? result = null;
        vp_GlobalEvent<bool>.Register(EventName.GETNETTIMERESULT, ok => result = ok);
        vp_GlobalEvent<bool>.Send(EventName.GETNETTIME, false);
        Play.Until(() => result != null, 10f);
        return result;
    }

    // The lobby after the title's setup, with the shop open; the honour tab opens at level 25.
    private static UIShop OpenShop()
    {
        Play.Load("TitleScene");
        Program.Click("TitleScene");
        // A fixed three seconds is given for title to lobby, and the next assert checks it was
        // enough.
        Engine.Run(3f);
        Assert.Equal("MenuScene", Application.loadedLevelName);
        // This passes level 25 in ModeType.e_Normal. The shop is then built directly as a scene
        // root with UIShop, not through the lobby button.
        SaveManager.Instance.ModeGroup[(int)ModeType.e_Normal].PassLevel(25, 3);
        return Engine.CreateSceneRoot("ShopCanvas").AddComponent<UIShop>();
    }

    [Fact]
    public void ServerTimeReachesGetNetTimeAndHttpUtilityAndNetTimeManagerKeepsIt()
    {
        Play.Fresh();
        // The server is given a fixed Unix time in seconds for this test.
        GameServer.Server.Time = DateTimeOffset.FromUnixTimeSeconds(1700000000);
        try
        {
            Assert.True(AskNetTime());
            // GetNetTime stores the server seconds as 1970-01-01 08:00 plus the seconds, while
            // HttpRequestTime below stores them as local time. Each assert holds one of the two
            // paths to its own result.
            Assert.Equal(new DateTime(1970, 1, 1, 8, 0, 0).AddSeconds(1700000000), NetTimeManager.Instance.m_netTime);

            object answer = null;
            HttpUtility.Instance.HttpRequestTime((uint)HttpUtility.EN_HTTPTYPE.e_gettime, false, false, time => answer = time);
            Assert.True(Play.Until(() => answer != null));
            // The callback receives the server's seconds as a raw string.
            Assert.Equal("1700000000", answer);
            Assert.Equal(DateTimeOffset.FromUnixTimeSeconds(1700000000).LocalDateTime, NetTimeManager.Instance.m_netTime);
        }
        finally
        {
            // This runs in finally, so a failed assertion does not leave the server's time set for
            // later tests.
            GameServer.Server.Time = null;
        }
    }

    [Fact]
    public void TheServerHandsOutAUidAndThePlayerStateRoundTrips()
    {
        Play.Fresh();
        UIShop shop = OpenShop();
        // The name the nickname board saves; the honour the player holds.
        PlayerPrefs.SetString("PlayerNetName", "Ace");
        CurrencyManager.Instance.SetHonor(30, 48);
        shop.ShowHonorStore();
        Assert.True(Play.Until(() => shop.transform.Find("UIHonorShop").gameObject.activeSelf));
        int uid = SaveManager.Instance.GetUID();
        // The server's Players table is read and changed only while holding Server.Sync.
        lock (GameServer.Server.Sync)
        {
            GameServer.Server.Player player = GameServer.Server.Players[uid];
            Assert.Equal("Ace", player.Name);
            Assert.Equal(30, player.Honor);
            Assert.Equal(PVP_PublicMethod.GetWeaponPower(), player.Attack);
            Assert.Equal(PVP_PublicMethod.GetDefensePower(), player.Defend);
            // Honour won elsewhere: the next query brings it back.
            player.Honor = 77;
        }

        shop.ShowMoneyStore();
        shop.ShowHonorStore();
        // Switching tabs sends the query again, and the honour set on the server (77) comes back
        // in CurrencyManager.
        Assert.True(Play.Until(() => (float)CurrencyManager.Instance.Honor == 77f));
        Assert.Equal(uid, SaveManager.Instance.GetUID());
        lock (GameServer.Server.Sync)
        {
            // There is still one player, so the second query reused the UID instead of registering
            // again.
            Assert.Single(GameServer.Server.Players);
        }
    }

    [Fact]
    public void ARequestToAnUnreachableServerEndsInTheCallersFailurePath()
    {
        Play.Fresh();
        UIShop shop = OpenShop();
        // Port 1 on loopback, so every request fails to connect.
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://127.0.0.1:1/");
        try
        {
            // The result is false, not null, so the failure does reach the result event.
            Assert.False(AskNetTime());

            shop.ShowHonorStore();
            // The network error board, with the code of a request that got no answer.
            Assert.True(Play.Until(() => Array.Exists(UnityEngine.Object.FindObjectsOfType<Text>(), t => t.name == "buySuccessText" && t.text.Contains("-2")), 10f));
            Assert.True(shop.transform.Find("ToggleGroup/MoneyToggle").GetComponent<Toggle>().isOn);
            Assert.Equal(0, SaveManager.Instance.GetUID());
        }
        finally
        {
            // Restarts the server and points the variable back at it, whatever the test did.
            Environment.SetEnvironmentVariable("GAME_SERVER_URL", GameServer.Server.Start());
        }
    }
}
