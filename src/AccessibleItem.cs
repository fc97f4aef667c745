/*
 * Base for screen regions announced to accessibility. On Start each item computes its rectangle
 * through the subclass's initRect and then registers with the engine, so the engine instance must
 * already be enabled. The rectangle is not recomputed afterwards.
 */
using UnityEngine;

public abstract class AccessibleItem : MonoBehaviour
{
    public int id;
    public string desc;
    public string sceneName;
    public bool startScene;
    protected float left;
    protected float top;
    protected float right;
    protected float bottom;

    private void Start()
    {
        initRect();
        AccessibleEngine.sInstance.addSceneRect(this);
    }

    public abstract void initRect();

    public float getLeft()
    {
        return left;
    }

    public float getTop()
    {
        return top;
    }

    public float getRight()
    {
        return right;
    }
    public float getBottom()
    {
        return bottom;
    }
}
