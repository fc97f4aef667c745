using UnityEngine;

[DisallowMultipleComponent]
public class OSCursorManager : MonoBehaviour
{
    public CursorStatus status;

    /// <summary>
    /// Explicit values keep serialized fields stable if members are reordered.
    /// </summary>
    public enum CursorStatus
    {
        ENABLED = 0,
        DISABLED = 1,
    }

    // Start is called before the first frame update
    void Start()
    {
        Cursor.visible = status == CursorStatus.ENABLED;
    }
}
