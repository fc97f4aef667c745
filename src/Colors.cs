using UnityEngine;

/// <summary>
/// 颜色辅助静态类
/// </summary>
public class Colors
{
    /// <summary>
    /// 绿色
    /// </summary>
    public static Color greenColor = Color.green;
    /// <summary>
    /// 白色
    /// </summary>
    public static Color whiteColor = Color.white;
    /// <summary>
    /// 黄色
    /// </summary>
    public static Color yellowColor = Color.yellow;
    /// <summary>
    /// 红色
    /// </summary>
    public static Color redColor = new Color(255, 0, 0, 255) / 255f;
    /// <summary>
    /// 蓝绿色，天蓝色
    /// </summary>
    public static Color cyanColor = new Color(0, 255, 255, 255) / 255f;
}
