/*
 * Keeps a per-scene registry of accessible items and pushes it to a native helper when a scene
 * starts. Items register themselves through addSceneRect as they start. startScene then gives the
 * scene a numeric id and tells the helper that the scene began. After that it sends each
 * registered item's id, description and screen rectangle. Scene names map to ids and to item lists
 * lazily, so the first mention of a name creates both.
 */
using System.Collections.Generic;
using UnityEngine;

public class AccessibleEngine : MonoBehaviour, Engine
{
    /// <summary>
    /// Set in OnEnable, so items can reach the engine through this field only after it has been
    /// enabled.
    /// </summary>
    public static AccessibleEngine sInstance;

    private AccessibleHelper mHelper;

    private Dictionary<string, List<AccessibleItem>> mItemMap = new Dictionary<string, List<AccessibleItem>>();

    private bool isInit;

    private List<AccessibleItem> mItemList;

    private Dictionary<string, int> mSceneIds = new Dictionary<string, int>();

    /// <summary>
    /// Next id to hand out. Ids start at 1 and rise by one per new scene name, e.g. the first two
    /// names get 1 and 2.
    /// </summary>
    private int mMaxSceneId = 1;

    private string mCurScene = null;




    private void Start()
    {
        DontDestroyOnLoad(this);
    }

    private void OnEnable()
    {
        sInstance = this;
        mHelper = new AccessibleHelper();
        mHelper.init();
        isInit = true;
    }

    public void startScene(string sceneName)
    {
        int sceneId = getSceneId(sceneName);
        mHelper.onSceneStart(sceneId);
        List<AccessibleItem> items = getItemList(sceneName);
        // Items of an earlier visit to this scene were destroyed with it and are dropped.
        items.RemoveAll(item => item == null);
        // Sorting first means the helper receives rectangles in ascending id order, whatever order
        // the items registered in.
        items.Sort(SortById);


        foreach (var item in items)
        {
            mHelper.addSceneRect(item.id, item.desc, item.getLeft(), item.getRight(), item.getTop(), item.getBottom());
        }
    }

    private int SortById(AccessibleItem p1, AccessibleItem p2)
    {
        if (p1.id > p2.id)
            return 1;
        else if (p1.id < p2.id)
            return -1;
        else
            return 0;
    }



    public void addSceneRect(AccessibleItem item)
    {
        int sceneId = getSceneId(item.sceneName);
        List<AccessibleItem> items = getItemList(item.sceneName);
        items.Add(item);
    }

    private int getSceneId(string sceneName)
    {
        if (mSceneIds.ContainsKey(sceneName))
        {
            return mSceneIds[sceneName];
        }
        int sceneId = mMaxSceneId;
        mSceneIds.Add(sceneName, sceneId);
        mMaxSceneId++;
        return sceneId;
    }

    private List<AccessibleItem> getItemList(string sceneName)
    {
        if (mItemMap.ContainsKey(sceneName))
        {
            return mItemMap[sceneName];
        }
        List<AccessibleItem> items = new List<AccessibleItem>();
        mItemMap.Add(sceneName, items);
        return items;
    }
    private void annouceResult(string s)
    {
        mHelper.annouceResult(s);
    }

    private void updateNodeDesc(int i, string s)
    {
        mHelper.updateNodeDesc(i, s);
    }

    public string getTag()
    {
        return "AccessibleEngine";
    }
}
