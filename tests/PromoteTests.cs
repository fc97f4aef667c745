/*
 * Tests the config and promotion components by building small scenes, playing frames, and checking
 * printed output, PlayerPrefs and panel state. scene builds the usual host layout, and play
 * activates it and runs frames until a test condition holds. The config tests cover the local
 * fallback, saving only newer versions, and falling back to the saved copy on a failed fetch. The
 * promote tests cover when the icon and image panels show, which URL a click opens, and reading
 * images from the cache.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PromoteTests : SceneTest
{
    /// <summary>
    /// Set by each call to scene, then read by the tests once play has run.
    /// </summary>
    PromoteIconPanel panel;

    /// <summary>FEngine first, then ConfigEngine and the icon panel, then FEngine's promote child, as a host starts them.</summary>
    ConfigEngine scene(string cfgUrl)
    {
        var fe = add<FEngine>("FEngine");
        fe.enablePromote = true;
        fe.uChannel = FEngine.Channel.Vivo;
        var cfg = add<ConfigEngine>("ConfigEngine");
        cfg.json_gp_url = cfgUrl;
        cfg.customConfigKeys = new[] { "preset", "music" };
        panel = add<PromoteIconPanel>("PromoteIconPanel");
        add<Image>("Icon", panel);
        // Parented to FEngine, so it stays active and is not queued in roots. It starts when
        // FEngine's root is activated by play.
        add<PromoteEngine>("Promote", fe);
        return cfg;
    }

    /// <summary>
    /// Reads through the ConfigParserManager singleton, so it sees whatever config loaded last.
    /// </summary>
    static object value(string key) => ConfigParserManager.getInstance().getValue(key);

    [Fact]
    public void EmptyUrlLoadsTheBundledLocal()
    {
        scene("");
        play();
        Assert.Contains("loadLocalConfig version:-1", printed);
        Assert.Equal(0, PlayerPrefs.GetInt("config_version", -1));
        Assert.Equal("", value("preset"));
        Assert.Null(value("unknown"));
    }

    [Fact]
    public void FetchedConfigIsSavedOnlyWhenNewerAndAFailedFetchFallsBackToTheSavedCopy()
    {
        string v2 = "{\"version\":2,\"games\":[],\"configs\":[{\"key\":\"music\",\"value\":\"on\"}]}";
        string url = file("config.json", v2);
        var cfg = scene(url);
        // Waits for the fetched value, up to the 300-frame limit in play.
        play(() => "on".Equals(value("music")));
        Assert.Equal(2, PlayerPrefs.GetInt("config_version"));
        Assert.Equal(v2, PlayerPrefs.GetString("config_text"));

        // Same version, different value: the parsed value changes, but the saved text stays v2
        // because the version is not newer.
        file("config.json", v2.Replace("\"on\"", "\"off\""));
        cfg.fetchCfg();
        play(() => "off".Equals(value("music")));
        Assert.Equal(v2, PlayerPrefs.GetString("config_text"));

        // PlayerPrefs survive Host.Reset here, which the version 2 check below needs. Port 1 makes
        // the fetch fail.
        Host.Reset();
        scene("http://127.0.0.1:1/");
        play(() => printed.Contains("loadLocalConfig version:2"));
        Assert.Equal("on", value("music"));
    }

    [Fact]
    public void ThePickedGameReachesTheIcon()
    {
        string pic = file("icon.png");
        // A single game with weight 1, so it must be the one picked.
        scene(file("config.json", "{\"version\":1,\"games\":[{\"pic_url\":\"" + pic + "\",\"store_url\":\"market://game\",\"weight\":1}]}"));
        play(() => panel.gameObject.activeSelf);
        Assert.Contains("onLoadIconConfig url:" + pic, printed);
        panel.onIconClick();
        Assert.Contains("OpenURL market://game", printed);
    }

    [Fact]
    public void IconPanelIsHiddenUntilItsIconArrives()
    {
        scene("");
        play();
        Assert.False(panel.gameObject.activeSelf);
        // Called directly, because the empty URL loads no game from config.
        PromoteEngine.sInstance.onLoadIconConfig(file("icon.png"), "market://icon");
        play(() => panel.gameObject.activeSelf);
        Assert.NotNull(panel.GetComponentInChildren<Image>().sprite);
        panel.onIconClick();
        Assert.Contains("OpenURL market://icon", printed);
        PromoteEngine.sInstance.hideIconPanel();
        Assert.False(panel.gameObject.activeSelf);
    }

    [Fact]
    public void ImageModeShowsTheImageAndReadsItFromTheCacheNextTime()
    {
        string json = "{\"name\":\"Boy\",\"pic_url\":\"" + file("pic.png") + "\",\"app_url\":\"market://boy\"}";
        System.IO.Directory.CreateDirectory(dir + "promote/game");
        file("promote/game/PlatBoy", json);
        // Runs 0 and 1 fetch from the test folder and run 2 from an unreachable URL. Because
        // pic.png is deleted after each run, the sprite in runs 1 and 2 can only come from a
        // cache.
        for (int run = 0; run < 3; run++)
        {
            Host.Reset();
            var imagePanel = new GameObject("ImagePanel");
            imagePanel.SetActive(false);
            var promote = add<PromoteEngine>("Promote");
            promote.mMode = PromoteEngine.PromoteMode.MODE_IMAGE;
            promote.promote_url = run < 2 ? "file://" + dir : "http://127.0.0.1:1/";
            promote.mImagePanel = imagePanel;
            promote.mPicImage = imagePanel.AddComponent<Image>();
            imagePanel.AddComponent<PromoteBtnCallBack>();
            play(() => imagePanel.activeSelf);
            Assert.Equal(json, PlayerPrefs.GetString("key_local_conf"));
            Assert.NotNull(promote.mPicImage.sprite);
            imagePanel.SendMessage("OnPromoteImageClick");
            Assert.Contains("OpenURL market://boy", printed);
            imagePanel.SendMessage("OnPromoteCloseClick");
            Assert.False(imagePanel.activeSelf);
            System.IO.File.Delete(dir + "pic.png");
        }
        // Checked once after the loop, since the log builds up across all runs.
        Assert.Contains("load local", printed);
    }
}
