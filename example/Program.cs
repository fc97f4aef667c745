// The host of one scene, as Unity's scene loader, player loop and input system would be: it builds
// the scene from the project's own classes, with Inspector values set before each root object is
// activated, then plays frames in real time until standard input closes. Each input line
// "<object name> <method>" is a click: GameObject.Find(name).SendMessage(method). The renderer is
// not rebuilt: what a player would see change on screen is printed as a "[screen]" line.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

// The config file URL and the promote base path used below are both built on this local address.
const string server = "http://127.0.0.1:8765/";
var roots = new List<GameObject>();

GameObject make(string name, GameObject parent = null)
{
    var g = new GameObject(name);
    if (parent == null) { g.SetActive(false); roots.Add(g); }
    else g.transform.SetParent(parent.transform);
    return g;
}

make("Camera").AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);

// FEngine starts first, then ConfigEngine, then the icon panel that fetches the config, then
// FEngine's promote child, which hides that panel until its icon arrives.
var fEngine = make("FEngine").AddComponent<FEngine>();
// The chained assignment sets all four feature flags to true.
fEngine.enableGameCenter = fEngine.enableUmeng = fEngine.enableAd = fEngine.enablePromote = true;
fEngine.uAppIdAndroid = "kidsapp-demo";
fEngine.uChannel = FEngine.Channel.Vivo;
fEngine.urlFb = "https://www.facebook.com/kidsapp.example";
fEngine.urlTw = "https://twitter.com/kidsapp_example";
fEngine.urlGp = "https://play.google.com/store/apps/dev?id=kidsapp.example";

var config = make("ConfigEngine").AddComponent<ConfigEngine>();
config.json_gp_url = config.json_hw_url = server + "config.json";
config.customConfigKeys = new[] { "music", "theme" };

var iconPanel = make("PromoteIconPanel").AddComponent<PromoteIconPanel>();
make("Icon", iconPanel.gameObject).AddComponent<Image>();

// This object is made without make, so it is not in roots and the activation loop leaves it
// inactive. It appears only when promote code shows it.
var imagePanel = new GameObject("PromotePanel");
imagePanel.SetActive(false);
var promote = make("PromoteEngine", fEngine.gameObject).AddComponent<PromoteEngine>();
// Image mode is chosen only when the first argument is exactly "image". With no arguments, or any
// other first argument, the mode is MODE_ICON.
promote.mMode = args.Length > 0 && args[0] == "image" ? PromoteEngine.PromoteMode.MODE_IMAGE : PromoteEngine.PromoteMode.MODE_ICON;
promote.promote_url = server;
promote.mImagePanel = imagePanel;
promote.mPicImage = imagePanel.AddComponent<Image>();
imagePanel.AddComponent<PromoteBtnCallBack>();
make("AdEngine", fEngine.gameObject).AddComponent<AdEngine>();

var rate = make("RateEngine").AddComponent<RateEngine>();
rate.rateDlg = make("RateDlg", rate.gameObject);
// RateDlg is a child, so make did not deactivate it; it has to be hidden here explicitly.
rate.rateDlg.SetActive(false);
rate.okBtn = make("RateOk", rate.rateDlg).AddComponent<Button>();
rate.noBtn = make("RateNo", rate.rateDlg).AddComponent<Button>();
rate.googleUrl = "market://details?id=com.kidsapp.demo";

make("MainButton").AddComponent<MainButton>();
make("ButtonCallback").AddComponent<ButtonCallback>();
make("ParentGateButton").AddComponent<ParentGateButton>().url = "https://www.kidsapp.example/parents.html";

var popup = make("ParentGatePopup").AddComponent<ParentGatePopup>();
// A zero scale is how this popup is hidden, and the screen map reports it as "hidden" while
// localScale.x is not above zero.
popup.transform.localScale = Vector3.zero;
popup.mNum1 = make("Factor1", popup.gameObject).AddComponent<Text>();
popup.mNum2 = make("Factor2", popup.gameObject).AddComponent<Text>();
var options = new Text[4];
// This makes four objects, Answer1 to Answer4. Each gets a ParentGatePopupBtn and a Text child,
// and a click can address each answer by its object name.
for (int i = 0; i < 4; i++)
{
    var answer = make("Answer" + (i + 1), popup.gameObject);
    answer.AddComponent<ParentGatePopupBtn>();
    options[i] = make("Text", answer).AddComponent<Text>();
}
(popup.mNum3, popup.mNum4, popup.mNum5, popup.mNum6) = (options[0], options[1], options[2], options[3]);

make("AccessibleEngine").AddComponent<AccessibleEngine>();
var scene = make("MenuScene").AddComponent<AccessibleScene>();
scene.sceneName = "menu";
var playRect = make("PlayButton", scene.gameObject).AddComponent<RectTransform>();
playRect.position = new Vector3(540, 960, 0);
playRect.sizeDelta = new Vector2(300, 120);
var playItem = playRect.gameObject.AddComponent<AccessibleUIItem>();
(playItem.id, playItem.desc, playItem.sceneName) = (1, "play", "menu");
var sun = make("Sun", scene.gameObject).AddComponent<SpriteRenderer>();
sun.transform.position = new Vector3(0, 4, 0);
sun.sprite = Sprite.Create(new Texture2D(100, 100), new Rect(0, 0, 100, 100), new Vector2(0.5f, 0.5f));
var sunItem = sun.gameObject.AddComponent<AccessibleSpriteItem>();
(sunItem.id, sunItem.desc, sunItem.sceneName) = (2, "sun", "menu");

// A prefab is not in the scene: it waits under an inactive holder that is never activated.
var prefabs = make("Prefabs");
make("SingletonManager").AddComponent<SingletonManager>().values = new[] { make("AudioManager", prefabs) };

make("OSCursorManager").AddComponent<OSCursorManager>().status = OSCursorManager.CursorStatus.DISABLED;

// Roots are activated in the order they were made, so FEngine is enabled before ConfigEngine and
// both before the icon panel.
foreach (var root in roots)
    if (root != prefabs) root.SetActive(true);
Console.WriteLine("Scene started");

// Each entry returns the current state of one on-screen element. The Unity bool check in front of
// each lambda returns "hidden" for a destroyed object instead of reading its fields.
var screen = new Dictionary<string, Func<string>>
{
    ["PromoteIconPanel"] = () => iconPanel && iconPanel.gameObject.activeSelf ? "shown" : "hidden",
    ["PromotePanel"] = () => imagePanel && imagePanel.activeSelf ? "shown" : "hidden",
    ["RateDlg"] = () => rate && rate.rateDlg.activeSelf ? "shown" : "hidden",
    ["Cursor"] = () => Cursor.visible ? "visible" : "hidden",
    ["ParentGatePopup"] = () => popup && popup.transform.localScale.x > 0
        ? popup.mNum1.text + " x " + popup.mNum2.text + " = ? Answer1 " + options[0].text + ", Answer2 " + options[1].text + ", Answer3 " + options[2].text + ", Answer4 " + options[3].text
        : "hidden",
};
// This starts empty, and GetValueOrDefault gives null for a missing name, so the first frame
// prints every entry once. After that, a line is printed only when a state changes.
var seen = new Dictionary<string, string>();
var lines = new BlockingCollection<string>();
// Console.ReadLine blocks, so a separate thread reads input while frames keep running. As a
// background thread, it does not keep the process alive.
new Thread(() =>
{
    for (string line; (line = Console.ReadLine()) != null;) lines.Add(line);
    lines.CompleteAdding();
}) { IsBackground = true }.Start();

var clock = Stopwatch.StartNew();
float last = 0;
// IsCompleted becomes true only after CompleteAdding at end of input and once every queued line
// has been taken.
while (!lines.IsCompleted)
{
    while (lines.TryTake(out var line))
    {
        // The line is split at the first space only, so "RateEngine Show now" becomes "RateEngine"
        // and "Show now". A line with no space yields one part, which the length check then
        // reports.
        var click = line.Trim().Split(' ', 2);
        // GameObject.Find returns only active objects, so an inactive one, such as PromotePanel
        // before it is shown, reads as not found.
        var target = GameObject.Find(click[0]);
        if (click.Length < 2 || target == null) Console.WriteLine("no active object named " + click[0] + ", or no method: type <object name> <method>");
        else target.SendMessage(click[1].Trim());
    }
    // Each frame receives the real seconds since the previous frame. For example, if the first
    // frame runs at 0.031 s, it gets 0.031 - 0 = 0.031.
    float now = (float)clock.Elapsed.TotalSeconds;
    Host.Frame(now - last);
    last = now;
    foreach (var (name, state) in screen)
    {
        string shown = state();
        if (seen.GetValueOrDefault(name) != shown) Console.WriteLine("[screen] " + name + ": " + shown);
        seen[name] = shown;
    }
    // The 20 ms pause plus each frame's own work sets the frame rate.
    Thread.Sleep(20);
}
