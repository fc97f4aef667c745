/*
 * Click handlers that forward to the shared PromoteEngine instance, either opening its store link
 * or hiding its panel.
 */
using UnityEngine;

public class PromoteBtnCallBack : MonoBehaviour
{
//------------------------------------------------------------------------------------------------
    public void OnPromoteImageClick()
    {
        PromoteEngine.sInstance.openAppStoreUrl();
    }

    public void OnPromoteCloseClick()
    {
        PromoteEngine.sInstance.hidePromotePanel();
    }
}
