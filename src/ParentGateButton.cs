/*
 * Hands its url to the shared popup, then shows the popup.
 */
using UnityEngine;

public class ParentGateButton : MonoBehaviour {
    public string url;

    public void OnButtonClick() {
        ParentGatePopup.instance.mUrl = url;
        ParentGatePopup.instance.showPopup();
    }
}
