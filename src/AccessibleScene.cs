/*
 * Registers its GameObject as the current accessible scene 1.5 seconds after starting, so items
 * whose Start ran by then are included, and unregisters the name when destroyed.
 */
using UnityEngine;

public class AccessibleScene:MonoBehaviour
{
    public string sceneName;
    private void Start()
    {
        Invoke("startSceneDelay", 1.5f);
    }

    private void startSceneDelay()
    {
        AccessibleSceneMgr.getInstance().addScene(sceneName, gameObject);
    }
    private void OnDestroy()
    {
        AccessibleSceneMgr.getInstance().removeScene(sceneName);
    }
}
