/*
 * Each handler opens one fixed web page in a new full-screen UniWebView with a toolbar: the
 * privacy page, the feedback page or the user page.
 */
using UnityEngine;

public class MainButton : MonoBehaviour {
    public void OnPrivacyButtonClick() {
        // Each click creates its own GameObject and web view.
        GameObject go = new GameObject("UniWebView");
        UniWebView wv = go.AddComponent<UniWebView>();
        // The frame is in screen pixels and covers the whole screen.
        wv.Frame = new Rect(0, 0, Screen.width, Screen.height);
        wv.SetShowToolbar(true, true, true, false);
        string link = "https://www.kidsapp.example/privacy.html";
        wv.Load(link);
        wv.Show();
    }

     public void OnFeedbackButtonClick() {
         GameObject go = new GameObject("UniWebView");
        UniWebView wv = go.AddComponent<UniWebView>();
        wv.Frame = new Rect(0, 0, Screen.width, Screen.height);
        wv.SetShowToolbar(true, true, true, false);
        wv.Load("http://www.kidsapp.example/?page_id=1176");
        wv.Show();
    }

    public void OnUserButtonClick() {
        GameObject go = new GameObject("UniWebView");
        UniWebView wv = go.AddComponent<UniWebView>();
        wv.Frame = new Rect(0, 0, Screen.width, Screen.height);
        wv.SetShowToolbar(true, true, true, false);
        string link = "http://www.kidsapp.example/usr.html";
        wv.Load(link);
        wv.Show();
    }
}
