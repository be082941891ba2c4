/*
 * At start, finds the scene's EdgeColliderController and assigns physicsMaterial to every
 * Collider2D on it and on the children returned by UniGOFunc.getAllChildren. With no such
 * controller, the component removes itself.
 */
using UnityEngine;

public class EdgeColliderMaterialUpdate : MonoBehaviour {

    public PhysicsMaterial2D physicsMaterial;

    void Start () {
        EdgeColliderController collController = FindObjectOfType<EdgeColliderController>();

        if (collController == null)
        {
            Destroy(this);
            return;
        }


        GameObject[] childs = UniGOFunc.getAllChildren(collController.gameObject);

        applyMaterial(collController.transform, physicsMaterial);

        foreach (GameObject child in childs)
        {
            applyMaterial(child.transform, physicsMaterial);
        }
	}
	
    public void applyMaterial(Transform transform , PhysicsMaterial2D material)
    {
        Collider2D[] colls = transform.GetComponents<Collider2D>();
        foreach(Collider2D col in colls)
        {
            // Uses the physicsMaterial field rather than the material parameter.
            col.sharedMaterial = physicsMaterial;
        }
    }

}
