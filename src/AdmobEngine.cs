/*
 * Holds banner, interstitial and reward ad unit ids for Android and iOS as inspector fields, with
 * no behaviour of its own.
 */
using UnityEngine;

public class AdmobEngine : MonoBehaviour
{
    public string android_adUnitId_Banner;
    public string android_adUnitId_Interstitial;
    public string android_adUnitId_Reward;
    public string ios_adUnitId_Banner;
    public string ios_adUnitId_Interstitial;
    public string ios_adUnitId_Reward;
}
