/*
 * Copies the EdgeCollider2D's points into the LineRenderer on Start so the edge is drawn, then
 * moves the "dot2d" object along the same points after transforming them by this transform.
 */
using UnityEngine;

public class EdgeCollider2DtoLineRenderer : MonoBehaviour {
	// Use this for initialization
	void Start () {
		EdgeCollider2D col = GetComponent<EdgeCollider2D> (); 
		LineRenderer line = GetComponent<LineRenderer> ();

 		line.positionCount = col.pointCount;
		for (int i = 0; i < line.positionCount;i++){
			line.SetPosition(i,col.points[i]);
		}
		RectTransform dot2d = GameObject.Find("dot2d").GetComponent<RectTransform>();
		FuncMoveAction.moveToPoints (dot2d,FuncMoveAction.transformPoint(transform,col.points), 5);
	}
}
