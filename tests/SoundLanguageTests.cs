// Sound, languages, settings and bug reports.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class SoundLanguageTests
{
    // A script of the game that throws in its Update, as any script can.
    private class Faulty : MonoBehaviour
    {
        /// <summary>
        /// This runs on every frame while the object lives. The bug-report test needs Engine.Frame
        /// to return normally and the exception to show up in the console log.
        /// </summary>
        private void Update()
        {
            throw new InvalidOperationException("boom");
        }
    }

    [Fact]
    public void SoundsPlayByIdAndMusicFollowsTheMusicSwitchAndTheStopEvent()
    {
        Play.Fresh();
        // The sound hub prefab as the title instantiates and keeps it.
        GameObject hub = Resources.Load<GameObject>("actor/common/AudioMgr");
        // The components go onto the loaded prefab itself, so the copy the title makes and keeps
        // already has them.
        hub.AddComponent<AudioSource>();
        hub.AddComponent<AudioMusicManager>();
        Play.Load("TitleScene");
        Engine.Run(0.2f);
        // FunctionSwitch.AUDIOMGR names the kept hub, and its AudioSource is the one that plays
        // effects.
        AudioSource effects = GameObject.Find(FunctionSwitch.AUDIOMGR).GetComponent<AudioSource>();
        // With an ID only, the clip comes from audio/fight and plays on the hub at volume 0.8.
        AudioMusicManager.PlayEffectByID("Bullet_BodyImpact");
        Assert.Same(Resources.Load<AudioClip>("audio/fight/Bullet_BodyImpact"), effects.clip);
        Assert.Equal(0.8f, effects.volume);

        // A scene's music source: looped by id, then left to SingleAudioSource.
        GameObject music = new GameObject("music");
        AudioSource source = music.AddComponent<AudioSource>();
        // With a source given, zero delay and loop true, the clip comes from audio/music and plays
        // on that source at 0.8.
        AudioMusicManager.PlayEffectByID("BG_main_music", source, 0f, true);
        Assert.Same(Resources.Load<AudioClip>("audio/music/BG_main_music"), source.clip);
        Assert.Equal(0.8f, source.volume);
        Assert.True(source.isPlaying);
        // SingleAudioSource with isPlayOnAwake set must keep the music already playing through its
        // first frame.
        music.AddComponent<SingleAudioSource>().isPlayOnAwake = true;
        Engine.Frame();
        Assert.True(source.isPlaying);

        // The settings' music switch.
        SwitchManager musicSwitch = Switch("musicVol");
        // The first click stops the source and sets m_IsMusicClose; the second click plays it
        // again.
        musicSwitch.OnPointerClick(new PointerEventData(null));
        Assert.False(source.isPlaying);
        Assert.True(PlayerDataManager.GetInstance().P_playerinfo.m_IsMusicClose);
        musicSwitch.OnPointerClick(new PointerEventData(null));
        Assert.True(source.isPlaying);

        // The MUSICSTOP event sent with true stops the source as well.
        vp_GlobalEvent<bool>.Send(EventName.MUSICSTOP, true);
        Assert.False(source.isPlaying);

        // The effect switch silences the effects at once, and turned again lets them play.
        Resources.Load<AudioClip>("audio/fight/Bullet_BodyImpact").length = 1f;
        // The clip is given a one-second length so a real play shows as isPlaying. The source is
        // stopped first, so a play made while effects are off leaves it stopped.
        SwitchManager effectSwitch = Switch("musicEffect");
        effectSwitch.OnPointerClick(new PointerEventData(null));
        effects.Stop();
        AudioMusicManager.PlayEffectByID("Bullet_BodyImpact");
        Assert.False(effects.isPlaying);
        effectSwitch.OnPointerClick(new PointerEventData(null));
        AudioMusicManager.PlayEffectByID("Bullet_BodyImpact");
        Assert.True(effects.isPlaying);
        // None of the frames in this test recorded a script error.
        Assert.Empty(Engine.Errors);
    }

    // A switch of the settings panel as its prefab holds it.
    private static SwitchManager Switch(string name)
    {
        // This builds the children SwitchManager looks up: Button, Text holding a Text component,
        // and onImage holding an Image.
        GameObject button = new GameObject(name);
        SwitchManager manager = button.AddComponent<SwitchManager>();
        foreach (string part in new[] { "Button", "Text", "onImage" })
        {
            new GameObject(part).transform.SetParent(button.transform);
        }
        button.transform.Find("Text").gameObject.AddComponent<Text>();
        button.transform.Find("onImage").gameObject.AddComponent<Image>();
        // One frame lets the switch run its start-up before the test clicks it.
        Engine.Frame();
        return manager;
    }

    [Fact]
    public void GameSettingFixesTheFrameRateWhenItStarts()
    {
        Play.Fresh();
        Play.Load("TitleScene");
        // The title scene sets 60 on load. The first frame of GameSetting then replaces it with
        // GAME_FPS, which is 30.
        Assert.Equal(60, Application.targetFrameRate);
        GameObject.Find("TitleScene").AddComponent<GameSetting>();
        Engine.Frame();
        Assert.Equal(GameSetting.GAME_FPS, Application.targetFrameRate);
        Assert.Equal(30, Application.targetFrameRate);
    }

    [Fact]
    public void MarkedTextsAndImagesShowTheChosenLanguageAndFollowASwitch()
    {
        Play.Fresh();
        Text text = new GameObject("label").AddComponent<Text>();
        ChooseText chosen = text.gameObject.AddComponent<ChooseText>();
        // ID 502 has a text entry. ID 99999 has none, so kept is expected to keep its own text.
        chosen.m_TextID = 502;
        Text kept = new GameObject("kept").AddComponent<Text>();
        kept.text = "as it was";
        kept.gameObject.AddComponent<ChooseText>().m_TextID = 99999;
        CustomText custom = new GameObject("custom").AddComponent<CustomText>();
        custom.m_TextID = "1";
        GameObject picture = new GameObject("picture");
        Image image = picture.AddComponent<Image>();
        CustomImage customImage = picture.AddComponent<CustomImage>();
        customImage.m_ImageID = "1";
        CustomText missing = new GameObject("missing").AddComponent<CustomText>();
        missing.m_TextID = "999";
        missing.text = "as it was";
        // One frame lets each marked component fill itself in the default language: the table's
        // Chinese texts and the cn image folder.
        Engine.Frame();
        Assert.Equal("消灭所有敌人", text.text);
        Assert.Equal("开始游戏", custom.text);
        Assert.Same(Resources.Load<Sprite>("TextImage/cn/title_logo"), image.sprite);

        // Both the table choice and GAME_LANGUAGE change before the UpdateContent calls; images
        // then come from the en folder.
        ChooseTextHandle.tabulation = ChooseTextHandle.Tabulation.English;
        GameDefine.GAME_LANGUAGE = 1;
        chosen.UpdateContent();
        custom.UpdateContent();
        customImage.UpdateContent();
        Assert.Equal("Kill all enemies", text.text);
        Assert.Equal("Start Game", custom.text);
        Assert.Same(Resources.Load<Sprite>("TextImage/en/title_logo"), image.sprite);
        // UpdateContent returns false for an ID with no entry and leaves the text as it was; a
        // CustomText with a missing ID also keeps its text.
        Assert.False(kept.GetComponent<ChooseText>().UpdateContent());
        Assert.Equal("as it was", kept.text);
        Assert.Equal("as it was", missing.text);
    }

    [Fact]
    public void BugReportsStartWithTheGameSettingsAndAScriptExceptionReachesTheLog()
    {
        // Console output is captured from before Fresh, so the report lines written at start-up
        // are caught too. The finally block restores the console even if a step throws.
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try
        {
            Play.Fresh();
            Play.Load("TitleScene");
            new GameObject("faulty").AddComponent<Faulty>();
            Engine.Frame();
        }
        finally
        {
            Console.SetOut(console);
        }
        string text = log.ToString();
        // The log shows debug mode off, the channel with FunctionSwitch.VERSION and a user name,
        // the app ID from FunctionSwitch.BUGLYID, and the exception type with its message.
        Assert.Contains("[Bugly] debug mode: False", text);
        Assert.Contains("[Bugly] channel: Bugly, version: " + FunctionSwitch.VERSION + ", user: xlcw", text);
        Assert.Contains("[Bugly] init with app id: " + FunctionSwitch.BUGLYID, text);
        Assert.Contains("[Bugly] uncaught exception: System.InvalidOperationException: boom", text);
    }
}
