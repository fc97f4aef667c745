/*
 * Computes a UI element's screen rectangle from its RectTransform, centred on the transform
 * position and sized by rect size times world scale. y is flipped so that top counts down from the
 * screen's top edge.
 */
using UnityEngine;

public class AccessibleUIItem : AccessibleItem
{
    public override void initRect()
    {
        RectTransform trans = GetComponent<RectTransform>();
        Vector2 canvasScale = Vector2.Scale(trans.rect.size, transform.lossyScale);
        left = trans.position.x - canvasScale.x / 2;
        top = Screen.height - trans.position.y - canvasScale.y / 2;
        right = trans.position.x + canvasScale.x / 2;
        bottom = Screen.height - trans.position.y + canvasScale.y / 2;
        Debug.Log("left:" + left + " top:" + top + " right:" + right + " bottom:" + bottom + " desc:" + desc);
    }
}
