// Config tables, SimpleJSON values, saved progress, daily counters, timers.
using System.IO;
using System.Text;
using SimpleJSON;
using UnityEngine;
using Xunit;
using static GameDefine;

public class CoreTests
{
    /// <summary>
    /// The first Fresh makes a new PlayerPrefs folder and resets all game statics. The Same check
    /// then shows that hero.Instance and ConfigManager.GetCsvData("hero") return one shared table
    /// object, not two separate loads.
    /// </summary>
    [Fact]
    public void ConfigTableReadsRowsByIndexAndIdAndAnswersMinusOneForWhatItLacks()
    {
        Play.Fresh();
        CSVReader table = hero.Instance();
        Assert.Same(table, ConfigManager.GetCsvData("hero"));
        // get takes a zero-based row index and a column name, and row 0 holds the hero whose ID is
        // 1; getById and getIntById look a row up by that ID instead.
        Assert.Equal("1", table.get(0, hero._hero_ID));
        Assert.Equal("Jack", table.getById("1", hero._hero_name));
        Assert.Equal(1000, table.getIntById("1", hero._hero_HP));
        // A missing row ID or a missing column gives a sentinel instead of an exception: the
        // string "-1" from getById and the int -1 from getIntById.
        Assert.Equal("-1", table.getById("999", hero._hero_name));
        Assert.Equal(-1, table.getIntById("1", "no_such_column"));
    }

    [Fact]
    public void JsonDataValuesReadBackAndWriteBack()
    {
        // The C# literal escapes twice, so the JSON text holds a\"b. Value returns it unescaped as
        // a"b, while ToString escapes it again and quotes it; a number prints without quotes.
        JSONNode node = JSONNode.Parse("{\"name\":\"a\\\"b\",\"count\":42,\"rate\":1.5}");
        Assert.Equal("a\"b", node["name"].Value);
        Assert.Equal(42, node["count"].AsInt);
        Assert.Equal(1.5f, node["rate"].AsFloat);
        Assert.Equal("\"a\\\"b\"", node["name"].ToString());
        Assert.Equal("42", node["count"].ToString());

        // Each Serialize call writes a one-byte tag, then the value. The reads below expect tag 4
        // before a 32-bit int, and tag 3 before a string with the length prefix that
        // BinaryWriter.Write(string) adds.
        MemoryStream stream = new MemoryStream();
        BinaryWriter writer = new BinaryWriter(stream, Encoding.UTF8);
        new JSONData(7).Serialize(writer);
        new JSONData("text").Serialize(writer);
        writer.Flush();
        // The reader gets its own stream over a copy of the bytes, so it starts at position 0
        // wherever the writer stopped.
        BinaryReader reader = new BinaryReader(new MemoryStream(stream.ToArray()), Encoding.UTF8);
        Assert.Equal(4, reader.ReadByte());
        Assert.Equal(7, reader.ReadInt32());
        Assert.Equal(3, reader.ReadByte());
        Assert.Equal("text", reader.ReadString());
    }

    [Fact]
    public void SavedProgressSurvivesARestart()
    {
        // The folder is kept so Restart can reopen the same saved data.
        string dir = Play.Fresh();
        SaveManager.Instance.SaveFirstGame(1);
        SaveManager.Instance.saveGameVersion("1.1.0");
        SaveManager.Instance.checkTodayDayOfYear();
        SaveManager.Instance.addDailyDataByType(DailyDataType.e_login, 2);
        SaveManager.Instance.ModeGroup[(int)EN_MODETYPE.E_Adventure].PassLevel(1, 3);
        // SaveModeData follows PassLevel so the adventure progress reaches storage. GetMaxLevel is
        // read now as the value the restart must give back.
        SaveManager.Instance.SaveModeData((int)EN_MODETYPE.E_Adventure);
        GunData gun = new GunData();
        gun.UniqueID = 7;
        gun.WeaponID = 1101;
        gun.WeaponStar = 2;
        SaveManager.Instance.SaveGunData(gun);
        int maxLevel = SaveManager.Instance.GetMaxLevel();

        // Restart keeps the folder but resets every static, so each value asserted below has to
        // come back from PlayerPrefs.
        Play.Restart(dir);
        Assert.Equal(1, SaveManager.Instance.LoadFirstGame());
        Assert.Equal("1.1.0", SaveManager.Instance.loadGameVersion());
        Assert.Equal(2, SaveManager.Instance.loadDailyDataByType(DailyDataType.e_login));
        Assert.Equal(maxLevel, SaveManager.Instance.GetMaxLevel());
        // Find gives null if no saved gun has UniqueID 7, and the next line would then fail.
        GunData loaded = SaveManager.Instance.LoadGunData().Find(g => g.UniqueID == 7);
        Assert.Equal(1101, (int)loaded.WeaponID);
        Assert.Equal(2, (int)loaded.WeaponStar);
    }

    [Fact]
    public void DailyCountersStartAgainOnANewDay()
    {
        Play.Fresh();
        SaveManager.Instance.checkTodayDayOfYear();
        SaveManager.Instance.addDailyDataByType(DailyDataType.e_killNum, 5);
        // A second check on the same day leaves the counter at 5.
        SaveManager.Instance.checkTodayDayOfYear();
        Assert.Equal(5, SaveManager.Instance.loadDailyDataByType(DailyDataType.e_killNum));

        // An old date under the TodayDate key makes the next check see a new day, and that check
        // clears the counter to 0.
        PlayerPrefs.SetString("TodayDate", "20000101");
        SaveManager.Instance.checkTodayDayOfYear();
        Assert.Equal(0, SaveManager.Instance.loadDailyDataByType(DailyDataType.e_killNum));
    }

    [Fact]
    public void TimerRunsOnceAfterItsDelayInGameTimeAndCancelStopsIt()
    {
        Play.Fresh();
        int ran = 0;
        // The delay counts game time. 0.4 s passes, then 1 s goes by at timeScale 0 and adds
        // nothing, so only the 0.2 s step reaches 0.5 s; another full second does not fire the
        // timer again.
        TimerUtil.In(0.5f, () => ran++);
        Engine.Run(0.4f);
        Assert.Equal(0, ran);
        Time.timeScale = 0f;
        Engine.Run(1f);
        Assert.Equal(0, ran);
        Time.timeScale = 1f;
        Engine.Run(0.2f);
        Assert.Equal(1, ran);
        Engine.Run(1f);
        Assert.Equal(1, ran);

        TimerUtil.In(0.1f, () => ran++);
        // CancelAll removes the 0.1 s timer before any frame runs, so ran stays at 1.
        TimerUtil.CancelAll();
        Engine.Run(0.5f);
        Assert.Equal(1, ran);
    }
}
