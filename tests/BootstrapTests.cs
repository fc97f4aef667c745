/*
 * Checks the startup and menu scripts by what they print or switch: FEngine's child engines and
 * analytics event, the menu's links and scene loads, and full-screen web pages. It also covers the
 * reward callback, Game Center sign-in and reports, the singleton manager and the cursor manager.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class BootstrapTests : SceneTest
{
    [Fact]
    public void FEngineSwitchesItsChildrenAndHandsOutTheAdEngine()
    {
        var fe = add<FEngine>("FEngine");
        fe.enableAd = true;
        fe.enablePromote = false;
        fe.uAppIdAndroid = "app-1";
        var promote = add<PromoteEngine>("Promote", fe);
        var ad = add<AdEngine>("Ad", fe);
        play();
        Assert.False(promote.gameObject.activeSelf);
        Assert.True(ad.gameObject.activeSelf);
        // The Ad child is expected back for TYPE_ADENGINE and null for type 2; the Umeng stub's
        // line shows that uAppIdAndroid reached the analytics component.
        Assert.Same(ad, fe.getEngine(FEngine.TYPE_ADENGINE));
        Assert.Null(fe.getEngine(2));
        FEngine.postEvent("level_done");
        Assert.Contains("Umeng app-1 event level_done", printed);
    }

    [Fact]
    public void MenuButtonsOpenTheSocialPagesAndLoadScenes()
    {
        var fe = add<FEngine>("FEngine");
        fe.urlFb = "https://fb.example/kids";
        fe.urlTw = "https://tw.example/kids";
        fe.urlGp = "https://gp.example/kids";
        fe.enableUmeng = false;
        var menu = add<ButtonCallback>("Menu");
        play();
        // enableUmeng is false, so the event must leave no Umeng line.
        FEngine.postEvent("menu");
        Assert.DoesNotContain("Umeng", printed);
        menu.OnFacebookBtn();
        menu.OnTwitterBtn();
        menu.OnGoogleBtn();
        Assert.Contains("OpenURL https://fb.example/kids\nOpenURL https://tw.example/kids\nOpenURL https://gp.example/kids", printed);
        menu.OnStartBtn();
        // The stub loads the scene at once, so the menu object, which is not kept, is already
        // destroyed; FEngine survives the load, so its object was marked kept.
        Assert.Contains("LoadScene Level", printed);
        Assert.False(menu);
        Assert.True(fe);
        menu.OnBackBtn();
        Assert.Contains("LoadScene Demo", printed);
        // An empty scene name ends the routine on its first step and loads nothing.
        Assert.False(SceneLoader.LoadSceneAsync("").MoveNext());
        Assert.DoesNotContain("LoadScene \n", printed);
        SceneLoader.LoadSceneAsync("Shop").MoveNext();
        Assert.Contains("LoadScene Shop", printed);
    }

    [Fact]
    public void WebPagesShowFullScreen()
    {
        var main = add<MainButton>("Main");
        play();
        main.OnPrivacyButtonClick();
        main.OnFeedbackButtonClick();
        main.OnUserButtonClick();
        // The full-screen frame is the stub Screen's fixed 1080 by 1920.
        Assert.Contains("UniWebView https://www.kidsapp.example/privacy.html frame 0,0 1080x1920", printed);
        Assert.Contains("UniWebView http://www.kidsapp.example/?page_id=1176 frame 0,0 1080x1920", printed);
        Assert.Contains("UniWebView http://www.kidsapp.example/usr.html frame 0,0 1080x1920", printed);
    }

    [Fact]
    public void RewardCallbackReachesItsListener()
    {
        bool? completed = null;
        AdEngine.onCompleteReward = done => completed = done;
        var ad = add<AdEngine>("Ad");
        play();
        ad.onRewardAdCallback(true);
        Assert.True(completed);
    }

    [Fact]
    public void GameCenterSignsInAtStartAndReportsOnlyOnceSignedIn()
    {
        // The sign-in flag is a private static and survives from test to test; clearing it by
        // reflection lets this test see the sign-in happen.
        typeof(GameCenter).GetField("isAuthent", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        bool signedIn = false;
        GameCenter.onAuthenticated += success => signedIn = success;
        var fe = add<FEngine>("FEngine");
        var gc = add<GameCenter>("GameCenter");
        // Before play no sign-in has run, so these reports must not reach the Social stub.
        gc.ReportScore("board", 10);
        gc.GetAchievement("medal", 50);
        Assert.DoesNotContain("Social Report", printed);
        play();
        Assert.True(signedIn);
        gc.ReportScore("board", 10);
        gc.GetAchievement("medal", 50);
        gc.ShowAchievement();
        fe.OpenGameCenter();
        Assert.Contains("Social ReportScore 10 board", printed);
        Assert.Contains("Social ReportProgress medal 50", printed);
        Assert.Contains("Social ShowAchievementsUI", printed);
        Assert.Contains("Social ShowLeaderboardUI", printed);
    }

    class Counted : MonoBehaviour
    {
        public static int awakes;

        void Awake() => awakes++;
    }

    [Fact]
    public void SingletonManagerInstantiatesEachMissingManagerOnce()
    {
        // The prefabs hang under an inactive parent, so their Counted components never awake; a
        // scene object named Present already exists without one. A single Awake over two rounds
        // therefore means only AudioManager was instantiated, and only once.
        var prefabs = new GameObject("Prefabs");
        prefabs.SetActive(false);
        var audio = new GameObject("AudioManager");
        var present = new GameObject("Present");
        foreach (var prefab in new[] { audio, present })
        {
            prefab.transform.SetParent(prefabs.transform);
            prefab.AddComponent<Counted>();
        }
        new GameObject("Present");
        Counted.awakes = 0;
        for (int i = 0; i < 2; i++)
        {
            add<SingletonManager>("Singletons").values = new[] { audio, present };
            play();
        }
        Assert.Equal(1, Counted.awakes);
        // Find skips inactive objects, so the prefab under its inactive parent cannot be the
        // match.
        Assert.NotNull(GameObject.Find("AudioManager").GetComponent<Counted>());
    }

    [Fact]
    public void CursorManagerHidesTheCursorWhenDisabled()
    {
        add<OSCursorManager>("Cursor").status = OSCursorManager.CursorStatus.DISABLED;
        // Visible is set first so the assertion shows that play hid the cursor.
        Cursor.visible = true;
        play();
        Assert.False(Cursor.visible);
    }
}
