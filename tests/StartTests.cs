// The start: title screen, data setup, loading and the guide, and the example's program with its
// input lines.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameDefine;

/// <summary>
/// Drives the game's start through xUnit facts that each begin with Play.Fresh, load the title
/// scene, then assert on the saved player, the order of server commands, scene changes and the
/// guide step. Play.Restart with the same directory checks what a second start reads back from the
/// first one's saves. Text reads a UI label by its scene path, and RunProgram feeds Program.Main a
/// script on standard input while capturing standard output. The facts share static state such as
/// GlobalData, the TitleMain flags and the GameServer command list.
/// </summary>
public class StartTests
{
    private static string Text(string path)
    {
        // GameObject.Find returns null when no active object is at the path, so a missing label
        // fails with an exception rather than giving empty text.
        return GameObject.Find(path).GetComponent<Text>().text;
    }

    [Fact]
    public void FirstStartSavesTheDefaultPlayerAndAsksTheActivitiesAndTheNextStartLoadsThePlayer()
    {
        string dir = Play.Fresh();
        Play.Load("TitleScene");
        Assert.Equal("1.1.0", Text("TitleScene/TitleCanvas/MainPanel/versionsText"));
        Assert.True(GlobalData.m_isNewPlayer);
        Assert.Equal(5000, (int)PlayerDataManager.GetInstance().GoldMoney);
        // Collection, then turntable, then QQ: each asked from the answer to the one before.
        Assert.True(Play.Until(() => !string.IsNullOrEmpty(SaveManager.Instance.GetQQtTime())));
        // The command list is read under Server.Sync so the three index lookups see one consistent
        // list.
        lock (GameServer.Server.Sync)
        {
            int collection = GameServer.Server.Commands.IndexOf(100060u);
            // 100060 must appear at least twice, and 100062 must come after its last use: for
            // example [100060, 100060, 100062] gives indexes 0, 1 and 2 and passes.
            Assert.True(collection >= 0 && GameServer.Server.Commands.LastIndexOf(100060u) > collection);
            Assert.True(GameServer.Server.Commands.IndexOf(100062u) > GameServer.Server.Commands.LastIndexOf(100060u));
        }
        Assert.True(GlobalData.m_turnActivityIsOpen);
        PlayerDataManager player = PlayerDataManager.GetInstance();
        Assert.Equal(100, (int)player.Diamonds);
        Assert.Equal(1, player.GetPlayerLevel());
        Assert.Equal(20101, (int)player.P_playerData.m_equipID[0]);
        Assert.Equal(new[] { 1101, 1202, 1301 }, Array.ConvertAll(player.P_weaponData, w => (int)w.m_weaponID));
        Assert.Equal(2, ItemManager.instance.getItemNumById(401));
        // The second weapon's unique ID is kept so that, after the restart, QueryGun can show that
        // the same ID still maps to weapon 1202.
        int unique = player.P_weaponData[1].m_UniqueID;
        // Spending 1000 of the 5000 gold lets the restart prove the change was saved, since 5000 -
        // 1000 is the 4000 read back below.
        player.MoneyChange(-1000);

        // Restarting on the same directory makes the second start see the first start's saves.
        Play.Restart(dir);
        Assert.Equal(1, SaveManager.Instance.LoadFirstGame());
        Assert.Equal("1.1.0", SaveManager.Instance.loadGameVersion());
        Assert.Equal("1.1.0", SaveManager.Instance.LoadOldVersion());
        Play.Load("TitleScene");
        Assert.False(GlobalData.m_isNewPlayer);
        player = PlayerDataManager.GetInstance();
        Assert.Equal(4000, (int)player.GoldMoney);
        Assert.Equal(1202, (int)GunDataManager.Instance.QueryGun(unique).WeaponID);
        Assert.Equal(2, ItemManager.instance.getItemNumById(401));
    }

    [Fact]
    public void EnterGameStartsTheGameThroughTheLoadingSceneToTheLobby()
    {
        Play.Fresh();
        Play.Load("TitleScene");
        // The title waits for the click.
        Engine.Run(1f);
        Assert.Equal("TitleScene", Application.loadedLevelName);
        Assert.Equal(0, SaveManager.Instance.loadDailyDataByType(DailyDataType.e_login));
        Program.Click("TitleScene");
        Engine.Run(0.05f);
        Assert.Equal("loading", Application.loadedLevelName);
        Assert.Equal("MenuScene", GlobalLevelData.Instance.m_nextScene);
        Assert.Equal(1, SaveManager.Instance.loadDailyDataByType(DailyDataType.e_login));
        Assert.Equal("Welcome, soldier.", Text("loading/Panel/TextTip"));
        // Three more seconds carry the loading scene on to MenuScene, the next scene it was given.
        Engine.Run(3f);
        Assert.Equal("MenuScene", Application.loadedLevelName);
    }

    [Fact]
    public void AClickBeforeTheSetupOrRightAfterALoginPressDoesNotStartTheGame()
    {
        Play.Fresh();
        Play.Load("TitleScene");
        // With m_isInit set to true, the click leaves the title scene loaded.
        TitleMain.m_isInit = true;
        Program.Click("TitleScene");
        Engine.Run(0.1f);
        Assert.Equal("TitleScene", Application.loadedLevelName);

        TitleMain.m_isInit = false;
        // A click straight after login() is used up: isOnClickLogin ends false and no login day is
        // counted, so only the next click reaches the loading scene.
        TitleMain.Instance.login();
        Program.Click("TitleScene");
        Engine.Run(0.1f);
        Assert.Equal("TitleScene", Application.loadedLevelName);
        Assert.False(TitleMain.isOnClickLogin);
        Assert.Equal(0, SaveManager.Instance.loadDailyDataByType(DailyDataType.e_login));

        Program.Click("TitleScene");
        Engine.Run(0.1f);
        Assert.Equal("loading", Application.loadedLevelName);
    }

    [Fact]
    public void TheGuideStepSavedOnOneStartIsWhereTheGuideStartsTheNext()
    {
        string dir = Play.Fresh();
        Play.Load("TitleScene");
        Assert.Equal(100, GuideSystem.Instance().Step);
        // An older version's player at level 2: guide_compatible moves them on to guide 5.
        SaveManager.Instance.ModeGroup[(int)ModeType.e_Normal].PassLevel(1, 3);
        SaveManager.Instance.SaveModeData((int)ModeType.e_Normal);
        SaveManager.Instance.saveGameVersion("1.0.0");
        // PlayerPrefs.Save writes the pass and the old version to storage before the restart reads
        // them.
        PlayerPrefs.Save();

        Play.Restart(dir);
        Play.Load("TitleScene");
        Assert.Equal(200, GuideSystem.Instance().Step);

        // A third start still reports 200, so the step set on the second start carries over to
        // another restart.
        Play.Restart(dir);
        Play.Load("TitleScene");
        Assert.Equal(200, GuideSystem.Instance().Step);
        // Entering the main UI at step 200 shows the guide dialog whose text is checked next.
        vp_GlobalEvent<string, string>.Send("GuideSystemEventName", "EnterUI", "mainUI");
        Assert.Equal("打开武器界面强化你的枪。", Text("GuideCanvas/Dialog"));
    }

    [Fact]
    public void TheProgramStartsTheTitleAnswersShowWaitAndQuitAndEndsWithItsInput()
    {
        string dir = Play.Fresh();
        string output;
        Assert.Equal(0, RunProgram("show\nclick TitleScene\nshow\nwait 2\nshow\nquit\nshow\n", out output));
        Assert.True(Engine.QuitRequested);
        Assert.Contains("loading/Panel/TextTip  \"Welcome, soldier.\"", output);
        // The show after quit is not read.
        Assert.Single(Array.FindAll(output.Split('\n'), l => l.TrimEnd() == "MenuScene"));
        // Game time ends between 3 and 3.2 seconds, more than the script's wait 2 alone.
        Assert.InRange(Time.time, 3f, 3.2f);

        // Without quit, the end of the input ends it; the title's setup was saved at quit. A line
        // it does not know and a click on nothing are answered, and make nothing up.
        Assert.Equal(0, RunProgram("fly\nclick Nowhere/Ghost\nwait 1\nshow\n", out output));
        Assert.True(Engine.QuitRequested);
        // The unknown command fly is answered with the usage line listing the commands it does
        // take.
        Assert.Contains("? click PATH | call SCRIPT METHOD [ARG] | wait SECONDS | show | quit", output);
        Assert.Contains("(no active object at Nowhere/Ghost)", output);
        // Removing "\r" lets the check hold whatever line ending StringWriter writes.
        Assert.DoesNotContain("Nowhere/Ghost\n", output.Replace("\r", ""));
        Play.Restart(dir);
        Assert.Equal(1, SaveManager.Instance.LoadFirstGame());
    }

    /// <summary>
    /// Swaps Console.Out for a StringWriter and Console.In for the script, then returns Main's exit
    /// code; the finally puts the old writer back and fills output even when Main throws.
    /// </summary>
    private static int RunProgram(string input, out string output)
    {
        TextWriter console = Console.Out;
        StringWriter writer = new StringWriter();
        Console.SetOut(writer);
        Console.SetIn(new StringReader(input));
        try
        {
            return Program.Main();
        }
        finally
        {
            Console.SetOut(console);
            output = writer.ToString();
        }
    }
}
