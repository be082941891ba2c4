/*
 * Keeps two BoxCollider2D walls just outside the left and right edges of this RectTransform
 * whenever its size changes.
 */
using UnityEngine;

public class EdgeColliderController : MonoBehaviour {

    private RectTransform rectransform;

    void OnRectTransformDimensionsChange()
    {
        if (rectransform == null)
        {
            rectransform = transform.GetComponent<RectTransform>();
        }

        BoxCollider2D[] colls = GetComponents<BoxCollider2D>();
        if (colls.Length < 2)
        {
            return;
        }

        
        // Each wall sits fully outside the rect: with width 400 and a wall 20 wide, the offset is
        // -200 - 10 = -210. Both walls take the rect's height, and with fewer than two colliders
        // nothing changes.
        colls[0].offset = new Vector2(-rectransform.rect.width/2 - colls[0].size.x/2, 0);
        colls[0].size = new Vector2(colls[0].size.x, rectransform.rect.height);

        colls[1].offset = new Vector2(rectransform.rect.width / 2 + colls[1].size.x/2, 0);
        colls[1].size = new Vector2(colls[1].size.x, rectransform.rect.height);
    }

    
}
