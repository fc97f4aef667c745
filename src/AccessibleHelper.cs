/*
 * Forwards accessibility calls to a Java object on Android through Unity's JNI bridge. init builds
 * that object from the current Unity activity and calls its init. Every other method passes its
 * arguments on under the same method name and does nothing while the object is unset, so calls
 * made before init are dropped.
 */
using UnityEngine;
public class AccessibleHelper : MonoBehaviour
{
    public const string UnityActivityClassName = "com.unity3d.player.UnityPlayer";

    public const string DexFileHelperClassName = "com.freeman.accessibleplugin.AccessibleAndroidHelper";

    private AndroidJavaObject dexHelper;

    public void init()
    {
        var unityActivityClass = new AndroidJavaClass(UnityActivityClassName);
        var currentActivity = unityActivityClass.GetStatic<AndroidJavaObject>("currentActivity");
        dexHelper = new AndroidJavaObject(DexFileHelperClassName, new object[] { currentActivity});
        dexHelper.Call("init");
    }

    public void onSceneStart(int scene) 
    {
        if(dexHelper != null) 
        {
            dexHelper.Call("onSceneStart", scene);
        }
    }

    public void addSceneRect(int i, string s, float l, float r, float t, float b) 
    {
        if(dexHelper != null) 
        {
            dexHelper.Call("addSceneRect", i, s, l, r, t, b);
        }
    }

    public void annouceResult(string s) {
        if(dexHelper != null) 
        {
            dexHelper.Call("annouceResult", s);
        }
    }

    public void updateNodeDesc(int i, string s) {
        if(dexHelper != null) 
        {
            dexHelper.Call("updateNodeDesc", i, s);
        }
    }

}
