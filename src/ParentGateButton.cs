using UnityEngine;

public class ParentGateButton : MonoBehaviour {
    public void OnButtonClick() {
        // Relies on the popup's Awake having set instance before any click.
        ParentGatePopup.instance.showPopup();
    }
}
