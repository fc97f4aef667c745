/*
 * Tracks which named scene object is current and hides the previous one when another arrives.
 * addScene deactivates the current scene, stores the new object, makes it current and asks the
 * engine to send its items. removeScene forgets a name and clears it if it was current.
 */
using System.Collections.Generic;
using UnityEngine;

public class AccessibleSceneMgr:MonoBehaviour
{
    private string mCurSceneName;

    private static AccessibleSceneMgr sInstance;

    private Dictionary<string, GameObject> mScenes = new Dictionary<string, GameObject>();

    public static AccessibleSceneMgr getInstance()
    {
        if (ReferenceEquals(sInstance, null))
        {
            sInstance = new AccessibleSceneMgr();
        }
        return sInstance;
    }

    public void addScene(string name,GameObject scene)
    {
        closeCurScene();
        // A name already stored keeps its first object, so a later object under the same name is
        // not the one closeCurScene deactivates.
        if (!mScenes.ContainsKey(name))
        {
            mScenes.Add(name, scene);
        }

        mCurSceneName = name;

        AccessibleEngine.sInstance.startScene(name);
    }

    public void removeScene(string name)
    {
        if(mScenes.ContainsKey(name))
        {
            mScenes.Remove(name);
        }

        if(name.Equals(mCurSceneName))
        {
            mCurSceneName = null;
        }
    }

    public void closeCurScene()
    {
        if(!string.IsNullOrEmpty(mCurSceneName) && mScenes.ContainsKey(mCurSceneName))
        {
            var scene = mScenes[mCurSceneName];
            if(scene != null)
            {
                scene.SetActive(false);
                Debug.Log("closeScene:" + mCurSceneName);
            }
        }
        mCurSceneName = null;
    }
}
