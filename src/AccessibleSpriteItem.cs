/*
 * Derives an item's screen rectangle from its sprite bounds through the main camera and scales it
 * by local scale. y is flipped so that top counts down from the screen's top edge.
 */
using UnityEngine;
public class AccessibleSpriteItem:AccessibleItem
{
    public override void initRect()
    {
        Vector3 min = Camera.main.WorldToScreenPoint(new Vector3(GetComponent<SpriteRenderer>().sprite.bounds.min.x, GetComponent<SpriteRenderer>().sprite.bounds.min.y, 0.0f));
        Vector3 max = Camera.main.WorldToScreenPoint(new Vector3(GetComponent<SpriteRenderer>().sprite.bounds.max.x, GetComponent<SpriteRenderer>().sprite.bounds.max.y, 0.0f));
        Vector2 size;
        size.x = (max.x - min.x) * transform.localScale.x;
        size.y = (max.y - min.y) * transform.localScale.y;
        Debug.Log("scree_size:" + size);
        Vector2 middle = Camera.main.WorldToScreenPoint(transform.position);
        left = middle.x - size.x * 0.5f;
        // With screen height 1080, centre y 800 and height 200, top is 180 and bottom is 380.
        top = (Screen.height - middle.y) - size.y * 0.5f;
        right = middle.x + size.x * 0.5f;
        bottom = (Screen.height - middle.y) + size.y * 0.5f;
        Debug.Log("left:" + left + " top:" + top + " right:" + right + " bottom:" + bottom + " desc:" + desc);
    }
}
