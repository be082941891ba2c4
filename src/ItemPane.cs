using System;
using UnityEngine;

/// <summary>
/// The editor's item pane; items are the item prefabs from Resources/Items, loaded once.
/// </summary>
public class ItemPane : MonoBehaviour {
    static Transform[] loadedItems;

    public static Transform[] items {
        get {
            if (loadedItems == null) {
                loadedItems = Array.ConvertAll(Resources.LoadAll("Items", typeof(Transform)), item => (Transform)item);
            }
            return loadedItems;
        }
    }

    /// <summary>Shows the pane's content; the pane stays active so that GuideController finds it.</summary>
    public void show() {
        foreach (Transform child in transform) child.gameObject.SetActive(true);
    }
}
