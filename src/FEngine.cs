/*
 * FEngine acts as the app-wide hub. OnEnable enables or disables the child PromoteEngine and
 * AdEngine objects according to the enablePromote and enableAd flags. Start publishes the instance
 * in sInstance, adds the optional components and keeps the object across scene loads. Static and
 * instance calls are then routed to those components.
 */
using UnityEngine;
using System;

public class FEngine : MonoBehaviour {
    //属性类型
    public const int TYPE_ADENGINE = 1;
    public enum Channel {
        Huawei,
        Vivo,
        OPPO,
    }
    public bool enableGameCenter = true;
    public bool enableUmeng = true;
    public bool enableAd = true;
    public string uAppIdAndroid;
    public string uAppIdiOS;
    public Channel uChannel;
    public string urlFb;
    public string urlTw;
    public string urlGp;
    public bool enablePromote;

    UmengEngine uEngine;
    PromoteEngine pEngine;
    AdEngine adEngine;
    GameCenter gameCenter;

    /// <summary>
    /// Null until Start runs. postEvent and ConfigEngine.Start read it.
    /// </summary>
    public static FEngine sInstance;
    void Start() {
        sInstance = this;
        init();
        DontDestroyOnLoad(this.gameObject);
    }

    private void OnEnable()
    {
        // Unity calls OnEnable before Start, so the child engines are switched on or off before
        // init.
        preInit();
    }
    void preInit()
    {
        pEngine = GetComponentInChildren<PromoteEngine>();
        if (!pEngine)
        {
            Debug.Log("preInit promote engine is null!");
        }
        else
        {
            pEngine.gameObject.SetActive(enablePromote);
        }
        adEngine = GetComponentInChildren<AdEngine>();
        if (!adEngine)
        {
            Debug.Log("preInit ad engine is null!");
        }
        else
        {
            adEngine.gameObject.SetActive(enableAd);
        }
    }
    public void init()
    {
        if (enableUmeng) {
            // Added at runtime instead of looked up, then given the Android app id.
            uEngine = gameObject.AddComponent<UmengEngine>();
            if (!uEngine) {
                Debug.LogError("can't find Umeng engine!");
            } else {
                uEngine.appId = uAppIdAndroid;
            }
        }

        if (enableGameCenter) {
            gameCenter = gameObject.AddComponent<GameCenter>();
        }


    }

    /// <summary>
    /// uEngine is only created in init when enableUmeng is on; with it off, events are dropped.
    /// </summary>
    public static void postEvent(String ev) {
        if (sInstance.uEngine) {
            sInstance.uEngine.Event(ev);
        }
    }

    /// <summary>
    /// Returns adEngine for TYPE_ADENGINE. Any other type returns null.
    /// </summary>
    public Engine getEngine(int type) {
        switch (type) {
            case TYPE_ADENGINE: {
                    return this.adEngine;
                }
        }

        return null;
    }

    public void OpenGameCenter() {
        // Does nothing when enableGameCenter was off and no GameCenter was added.
        if (gameCenter) {
            gameCenter.ShowLeaderboard();
        }
    }
}
