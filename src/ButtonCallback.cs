/*
 * Public handlers for UI buttons: the social handlers open links stored on the shared FEngine
 * instance, and the start and back handlers load scenes by name.
 */
using UnityEngine;



public class ButtonCallback : MonoBehaviour
{
    public void OnFacebookBtn()
    {
        Application.OpenURL(FEngine.sInstance.urlFb);
    }

    public void OnTwitterBtn()
    {
        Application.OpenURL(FEngine.sInstance.urlTw);
    }

    public void OnGoogleBtn()
    {
        Application.OpenURL(FEngine.sInstance.urlGp);
    }

    public void OnStartBtn()
    {
        // Loads by scene name, so "Level" and "Demo" must both be scenes included in the build.
        Application.LoadLevel("Level");
    }

    public void OnBackBtn()
    {
        Application.LoadLevel("Demo");
    }

    public void OnShowVungleBtn()
    {
    }

    public void OnShowAdmobReward()
    {
    }

    public void OnShowAdmobBanner()
    {
    }

    public void OnRequestAdmobInterstitial()
    {
    }

    public void OnShowAdmobInterstitial()
    {
    }

}
