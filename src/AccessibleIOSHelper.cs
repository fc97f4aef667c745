/*
 * Declares the same five accessibility calls as native functions, resolved from the app's own
 * statically linked code through the "__Internal" library name used for iOS plugins.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class AccessibleIOSHelper : MonoBehaviour
{
    [DllImport("__Internal")]
    public static extern void initHelper();

    [DllImport("__Internal")]
    public static extern void onSceneStart(int scene);

    [DllImport("__Internal")]
    public static extern void addSceneRect(int i, string s, float l, float r, float t, float b);

    [DllImport("__Internal")]
    public static extern void annouceResult(string s);

    [DllImport("__Internal")]
    public static extern void updateNodeDesc(int i, string s);
}
