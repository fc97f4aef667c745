/*
 * On Awake, instantiates each prefab in values unless a GameObject with the same name already
 * exists. Each copy is renamed to drop Unity's "(Clone)" suffix, so the name check finds it next
 * time.
 */
using UnityEngine;

/// <summary>
/// 单例管理
/// </summary>
public class SingletonManager : MonoBehaviour
{
    public GameObject[] values;

    void Awake()
    {
        InitManagers();
    }

    private void InitManagers()
    {
        if(values == null)
        {
            return;
        }
        foreach (var value in values)
        {
            if (GameObject.Find(value.name) == null)
            {
                var instance = Instantiate(value, Vector3.zero, Quaternion.identity);
                instance.name = value.name;
            }
        }
    }
}
