/*
 * Holds static GameObject and Transform helpers. They search the hierarchy by tag, by children or
 * by ancestors, collect or toggle components, run point-in-collider and point-in-rect tests, copy
 * components by reflection, and build slash-separated hierarchy paths. The Instantiate overloads
 * wrap Object.Instantiate. The one that takes a parent also copies the original's local layout
 * onto the clone. getAllChildren builds on getChildrens and add, and getPath builds on getParents.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Reflection;
using System.Collections.Generic;
using System.IO;
using System.Text;


public class UniGOFunc
{
    public static GameObject[] getAllGameObjectbyTags(string[] tags)
    {
        // An object is added once for each tag in the array that matches it, so a tag listed twice
        // gives duplicates. Only objects active in the hierarchy are kept.
        List<GameObject> list = new List<GameObject>();
        for (int i = 0; i < tags.Length; i++)
        {
            GameObject[] tagged = GameObject.FindGameObjectsWithTag(tags[i]);
            for (int j = 0; j < tagged.Length; j++)
            {
                if (tagged[j].activeInHierarchy)
                    list.Add(tagged[j]);
            }
        }
        return list.ToArray();
    }

    public static bool pointInRectransform(Vector2 point, RectTransform transform)
    {
        // Converts the world point into the rect's local space, because RectTransform.rect is
        // expressed there.
        Vector2 localPoint = transform.InverseTransformPoint(point);
        return transform.rect.Contains(localPoint);
    }

    /// <summary>
    /// lay tat ca cac gameobject tu danh sach trong arr
    /// </summary>
    public static GameObject[] getAllChildren(GameObject gameObject)
    {
        // This is a breadth-first walk that uses the list itself as the queue. index moves through
        // the list while each visited object's children are appended to the end. The result is all
        // descendants: direct children first, then grandchildren, and so on. The root is not
        // included.
        List<GameObject> list = new List<GameObject>();
        add(getChildrens(gameObject), list);
        int index = 0;
        while (index < list.Count)
        {
            add(getChildrens(list[index]), list);
            index++;
        }
        return list.ToArray();
    }

    public static MonoBehaviour[] getAllScripts(GameObject[] list, bool enable)
    {
        List<MonoBehaviour> results = new List<MonoBehaviour>();
        foreach (GameObject gameObject in list)
        {
            MonoBehaviour[] scripts = gameObject.GetComponents<MonoBehaviour>();
            foreach (MonoBehaviour sc in scripts)
            {
                // When enable is false, every script is kept. When it is true, only enabled ones
                // are kept.
                if (!enable || (enable && sc.enabled))
                    results.Add(sc);
            }
        }
        return results.ToArray();
    }

    public static Collider2D[] getAllCollider2D(GameObject[] list, bool enable)
    {
        List<Collider2D> results = new List<Collider2D>();
        foreach (GameObject gameObject in list)
        {
            Collider2D[] scripts = gameObject.GetComponents<Collider2D>();
            foreach (Collider2D sc in scripts)
            {
                if (!enable || (enable && sc.enabled))
                    results.Add(sc);
            }

        }
        return results.ToArray();
    }


    public static void add(GameObject[] objs, List<GameObject> list)
    {

        for (int i = 0; i < objs.Length; i++)
            list.Add(objs[i]);
    }

    public static GameObject[] getChildrens(GameObject gameObject)
    {
        // Lists only direct children, in sibling order.
        GameObject[] results = new GameObject[gameObject.transform.childCount];
        for (int i = 0; i < gameObject.transform.childCount; i++)
        {
            results[i] = gameObject.transform.GetChild(i).gameObject;
        }
        return results;
    }

    public static void removeAllComponent(Transform gameObject, System.Type type)
    {
        // Object.Destroy is deferred, so the components still exist until the end of the current
        // frame.
        Component[] components = gameObject.GetComponents(type);
        for (int i = 0; i < components.Length; i++)
            Object.Destroy(components[i]);
    }



    public static bool isColliderOverlapPoint(Transform trans, Vector2 point)
    {
        // Only the Collider2Ds on this exact object are checked, not those on its children. The
        // result is true if any one of them contains the point.
        bool isClick = false;
        Collider2D[] colliders = trans.GetComponents<Collider2D>();
        foreach (Collider2D collider in colliders)
        {
            if (collider.OverlapPoint(point)) isClick = true;
        }
        return isClick;
    }

    public static bool isRectOverlapPoint(RectTransform trans, Vector2 point)
    {

        return (trans.rect.Contains(trans.InverseTransformPoint(point)));
    }


    public static RectTransform getRectOverlapPoint(RectTransform[] trans, Vector2 point)
    {
        // Returns the first rect in array order that contains the point, or null if none does.
        foreach (RectTransform transform in trans)
        {
            if (isRectOverlapPoint(transform, point))
            {
                return transform;
            }
        }
        return null;
    }

    public static Component[] getAllComponents(Transform transform, System.Type[] types)
    {
        // Results are grouped in the order of the types. A component that matches two listed types
        // appears twice.
        List<Component> components = new List<Component>();
        foreach (System.Type type in types)
        {
            Component[] ofType = transform.GetComponents(type);
            foreach (Component component in ofType)
            {
                components.Add(component);
            }
        }

        return components.ToArray();

    }


    public static void enableRigidBody2D(Component[] components, bool enable)
    {
        // Bodies are toggled through simulated and colliders through enabled. Components of any
        // other type are skipped.
        foreach (Component component in components)
        {
            Rigidbody2D body = (component as Rigidbody2D);
            Collider2D collider2d = (component as Collider2D);
            if (body != null)
                body.simulated = enable;
            if (collider2d != null)
                collider2d.enabled = enable;
        }
    }


    public static Transform getParent(Transform transform, System.Type type)
    {
        // Checks ancestors only, starting at the parent, and returns the nearest one that has a
        // component of that type. If no ancestor has one, it returns the transform itself rather
        // than null.
        for (Transform t = transform; t.parent != null; t = t.parent)
        {
            if (t.parent.gameObject.GetComponent(type) != null)
                return t.parent;
        }
        return transform;
    }

    public static Transform[] getParents(Transform transform, System.Type clampType = null)
    {
        // The array starts with the transform itself and runs upward toward the root. If clampType
        // is given, it stops after the first ancestor that has that component, and includes it.
        List<Transform> list = new List<Transform>();
        Transform t = transform;
        list.Add(t);
        for (; t.parent != null; t = t.parent)
        {
            list.Add(t.parent);
            if (clampType != null && t.parent.gameObject.GetComponent(clampType) != null)
            {
                return list.ToArray();
            }
        }
        return list.ToArray();
    }


    public static Component CopyComponent(Component original, GameObject destination)
    {
        System.Type type = original.GetType();
        Component copy = destination.AddComponent(type);
        // Copied fields can be restricted with BindingFlags
        FieldInfo[] fields = type.GetFields();
        foreach (FieldInfo field in fields)
        {
            field.SetValue(copy, field.GetValue(original));
        }
        return copy;
    }
    public static T CopyComponent<T>(T original, GameObject destination) where T : Component
    {
        System.Type type = original.GetType();
        Component copy = destination.AddComponent(type);
        // Copied fields can be restricted with BindingFlags
        FieldInfo[] fields = type.GetFields();
        foreach (FieldInfo field in fields)
        {
            field.SetValue(copy, field.GetValue(original));
        }
        return copy as T;
    }

    public static bool IsDestroyed(GameObject gameObject)
    {
        // UnityEngine overloads the == opeator for the Object type.
        // Or current object derives from Object thus gets that operator overload.
        // Returning false for ==  means Unity says the Object is NOT null but has been destroyed

        // While true for is also means the Object is null (not to be confused with destroyed)
        return gameObject == null && !ReferenceEquals(gameObject, null);
    }



    public static void showChilds(Transform parent, string[] childs)
    {
        // Each direct child is switched on only if its name is in childs and off otherwise. If
        // childs is null, every child is hidden.
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform transform = parent.GetChild(i);
            transform.gameObject.SetActive(UniversalFunc.isExist(transform.name, childs));
        }
    }

    public static Canvas uppderCanvas()
    {
        Canvas result = null;
        // Picks the found canvas with the highest sortingOrder. On a tie the earlier one is kept,
        // and it returns null when no canvas is found.
        Canvas[] list = GameObject.FindObjectsOfType<Canvas>();
        foreach (Canvas canvas in list)
        {
            if (result == null || result.sortingOrder < canvas.sortingOrder)
                result = canvas;
        }
        return result;
    }

    public static void exportResourceName()
    {
        string path = "D:/hadkf.txt";
        // Writes one section per asset category found by Resources.FindObjectsOfTypeAll. The first
        // section lists every loaded Object, so later sections repeat entries from it.
        StreamWriter sw = File.CreateText(path);
        write("All ", sw, Resources.FindObjectsOfTypeAll(typeof(Object)));
        write("Textures ", sw, Resources.FindObjectsOfTypeAll(typeof(Texture)));
        write("AudioClips ", sw, Resources.FindObjectsOfTypeAll(typeof(AudioClip)));
        write("Meshes ", sw, Resources.FindObjectsOfTypeAll(typeof(Mesh)));
        write("Materials ", sw, Resources.FindObjectsOfTypeAll(typeof(Material)));
        write("GameObjects ", sw, Resources.FindObjectsOfTypeAll(typeof(GameObject)));
        write("Components ", sw, Resources.FindObjectsOfTypeAll(typeof(Component)));
        sw.Close();
    }
    private static void write(string title, StreamWriter sr, Object[] list)
    {
        // Each section has a header with its title and count, followed by lines in the form
        // "index. name_object".
        sr.WriteLine("--------------------" + title + " - " + list.Length + "--------------------");
        for (int i = 0; i < list.Length; i++)
        {
            sr.WriteLine(i + ". " + list[i].name + "_" + list[i]);
        }
    }

     
    //them 03/08/2017
    public static string getPath(Transform transform)
    {
        StringBuilder sb = new StringBuilder();
        // getParents returns the node first and the root last, so the loop walks backward to build
        // the path from the root. For example, Canvas > Panel > Button gives "Canvas/Panel/Button"
        // once the trailing slash is removed.
        Transform[] trans = getParents(transform);
        for (int i = trans.Length-1; i >= 0; i--)
        {
            sb.Append(trans[i].name + "/");
        }
        if (sb.Length > 1)
            sb.Remove(sb.Length - 1, 1);
        return sb.ToString();
    }

    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        return Object.Instantiate(original, position, rotation);
    }

    public static Transform Instantiate(Transform original, Vector3 position, Quaternion rotation)
    {
        return Object.Instantiate(original, position, rotation);
    }


    public static Transform Instantiate(Transform original, Transform parent)
    {
        // SetParent keeps the world pose by default. updateSameSize then puts back the original's
        // local position, rotation, scale and rect anchors, so the clone sits under the new parent
        // the way the original sat under its own.
        Transform obj = Object.Instantiate(original);
        obj.SetParent(parent);
        updateSameSize(original, obj);

        return obj;
    }

    public static RectTransform Instantiate(RectTransform original, Transform parent)
    {
        return (Instantiate(original.transform, parent)).GetComponent<RectTransform>();
    }

    static void updateSameSize(Transform original, Transform newTransform)
    {
        RectTransform originalRect = original.GetComponent<RectTransform>();
        RectTransform newRect = newTransform.GetComponent<RectTransform>();
        // The clone comes from Instantiate on the original, so if the original has a RectTransform
        // the clone does too.
        if (originalRect != null)
        {
            newRect.offsetMax = originalRect.offsetMax;
            newRect.offsetMin = originalRect.offsetMin;
            newRect.anchorMin = originalRect.anchorMin;
            newRect.anchorMax = originalRect.anchorMax;
        }
        newTransform.localPosition = original.localPosition;
        newTransform.localRotation = original.localRotation;
        newTransform.localScale = original.localScale;
    }

    public static Transform Instantiate(Transform original)
    {
        return Object.Instantiate(original);
    }

    public static Transform Instantiate(Transform original, Vector3 position, Quaternion rotation, Transform parent)
    {
        return Object.Instantiate(original, position, rotation, parent);
    }

    public static RectTransform Instantiate(RectTransform original, Vector3 position, Quaternion rotation, Transform parent)
    {
        return Object.Instantiate(original, position, rotation, parent);
    }





}
