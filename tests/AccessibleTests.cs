/*
 * Checks, through the Android calls the stub prints, that accessible scenes send their items'
 * screen rectangles to the plugin only after a delay, and that a newer scene closes and hides the
 * older one. It also checks that after a scene load a fresh scene is again number 1 and sends only
 * its own items.
 */
using UnityEngine;
using Xunit;

public class AccessibleTests : SceneTest
{
    /// <summary>
    /// The prefix the Android stub prints before each call, so several expected calls can be joined
    /// into one search string.
    /// </summary>
    const string plugin = "Android com.freeman.accessibleplugin.AccessibleAndroidHelper ";

    AccessibleScene scene(string name)
    {
        var scene = add<AccessibleScene>(name);
        scene.sceneName = name;
        return scene;
    }

    [Fact]
    public void ScenesSendTheirRectsAfterTheirDelayAndHideThePreviousOne()
    {
        add<Camera>("Camera").transform.position = new Vector3(0, 0, -10);
        add<AccessibleEngine>("AccessibleEngine");
        var menu = scene("menu");
        var rect = add<RectTransform>("Play", menu);
        rect.position = new Vector3(540, 960, 0);
        rect.sizeDelta = new Vector2(200, 100);
        var play = rect.gameObject.AddComponent<AccessibleUIItem>();
        var sun = add<SpriteRenderer>("Sun", menu);
        sun.sprite = Sprite.Create(new Texture2D(100, 100), new Rect(0, 0, 100, 100), new Vector2(0.5f, 0.5f));
        var sunItem = sun.gameObject.AddComponent<AccessibleSpriteItem>();
        (play.id, play.desc, play.sceneName) = (2, "play", "menu");
        (sunItem.id, sunItem.desc, sunItem.sceneName) = (1, "sun", "menu");
        this.play();
        Assert.DoesNotContain("onSceneStart", printed);
        this.play(() => printed.Contains("onSceneStart"));
        Assert.True(Host.time >= 1.5f);
        // Sun's numbers come from the stub camera: k = 1920 / (2 * 5) = 192, so half a unit either
        // side of the screen centre (540, 960) gives x 444 to 636 and y 864 to 1056. Play's rect
        // is its size spread about its position, so x runs 440 to 640 and y 910 to 1010.
        Assert.Contains(plugin + "onSceneStart(1)\n" + plugin + "addSceneRect(1, sun, 444, 636, 864, 1056)\n" + plugin + "addSceneRect(2, play, 440, 640, 910, 1010)", printed);

        scene("shop");
        this.play(() => printed.Contains("onSceneStart(2)"));
        Assert.Contains("closeScene:menu", printed);
        Assert.False(menu.gameObject.activeSelf);

        Application.LoadLevel("Level");
        var menuAgain = scene("menu");
        var playAgain = add<RectTransform>("Play", menuAgain).gameObject.AddComponent<AccessibleUIItem>();
        (playAgain.id, playAgain.desc, playAgain.sceneName) = (2, "play", "menu");
        int before = printed.Length;
        this.play(() => printed.IndexOf("onSceneStart(1)", before) >= 0);
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(printed.Substring(before), "addSceneRect"));
        scene("shop");
        this.play(() => !menuAgain.gameObject.activeSelf);
    }
}
