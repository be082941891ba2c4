/*
 * Converts a container's children into a TransformsProperties record that JsonUtility can write,
 * and rebuilds them from it. Each child is stored as a prefab name with its local position,
 * rotation and scale. Rebuilding matches each stored name against the given prefab list and
 * instantiates the first match under the parent. A name with no matching prefab is skipped.
 */
using System;
using UnityEngine;

/// <summary>
/// Saves a user-made level's items to serializable properties and rebuilds them from item prefabs.
/// </summary>
public static class UMFunction {
    [Serializable]
    public class TransformsProperties {
        public bool inWater;
        public ItemProperties[] items = new ItemProperties[0];

        [Serializable]
        public class ItemProperties {
            public string name;
            public Vector3 position;
            public Quaternion rotation;
            public Vector3 scale;
        }

        public TransformsProperties() {
        }

        /// <summary>
        /// The record follows the container's child order, and inWater keeps its default of false.
        /// </summary>
        public TransformsProperties(RectTransform container) {
            items = new ItemProperties[container.childCount];
            for (int i = 0; i < items.Length; i++) {
                Transform child = container.GetChild(i);
                items[i] = new ItemProperties();
                // The prefab name, without the "(Clone)" that Instantiate adds.
                items[i].name = child.name.Replace("(Clone)", "");
                items[i].position = child.localPosition;
                items[i].rotation = child.localRotation;
                items[i].scale = child.localScale;
            }
        }
    }

    public static void TransformsPropertiesToTransform(Transform parent, TransformsProperties properties, Transform[] items) {
        foreach (TransformsProperties.ItemProperties item in properties.items) {
            foreach (Transform prefab in items) {
                // For example, a child named "Box(Clone)" was stored as "Box", so here the first
                // prefab named "Box" is used and any later prefab with the same name is ignored.
                if (prefab.name == item.name) {
                    Transform created = UniGOFunc.Instantiate(prefab, parent);
                    // The name is set back to the stored name, so the name matches the prefab
                    // whatever the instantiation named it.
                    created.name = item.name;
                    created.localPosition = item.position;
                    created.localRotation = item.rotation;
                    created.localScale = item.scale;
                    break;
                }
            }
        }
    }
}
