using UnityEngine;

/// <summary>
/// 场景数据改变, 在URP 12.0.1下不再需要
/// </summary>
public class DirtyUtil
{
    /// <summary>
    /// Empty body, so calling this changes nothing in the scene.
    /// </summary>
    public static void MarkSceneDirty()
    {

    }
}
