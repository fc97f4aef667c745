// Stand-ins for two outside plug-ins, which are not rebuilt: UniWebView, the web-view plug-in, prints
// the frame, toolbar and page it would show; UmengEngine, the analytics component, prints the app id
// and each event it would send to the analytics service.
using UnityEngine;

public class UniWebView : MonoBehaviour
{
    public Rect Frame;
    string toolbar, page;

    public void SetShowToolbar(params bool[] flags) => toolbar = string.Join(",", flags);
    public void Load(string url) => page = url;
    public void Show() => Debug.Log("UniWebView " + page + " frame " + Frame.x + "," + Frame.y + " " + Frame.width + "x" + Frame.height + " toolbar " + toolbar);
}

public class UmengEngine : MonoBehaviour
{
    public string appId;

    public void Event(string ev) => Debug.Log("Umeng " + appId + " event " + ev);
}
