/*
 * Reorders the tagged children of a level object once, then removes itself. Each LateUpdate it
 * waits while an UpdatePrefab exists, then finds the first sibling whose name contains levelName.
 * It moves that sibling's children with the listed tags to the end of the child list, with the
 * children of tags[0] ending up last. An IgnoreSetObjOnTop in the scene cancels the job.
 */
using System;
using System.Linq;
using UnityEngine;

public class SetObjectOnTop : MonoBehaviour
{
    public string[] tags;
    public string levelName;
    public bool stopTime;

    void Awake()
    {
        if (stopTime)
        {
            // Time stays stopped after this object is gone; nothing here restores timeScale.
            Time.timeScale = 0;
        }
    }

    void LateUpdate()
    {
        updateContent();
    }

    private void updateContent()
    {
        if(FindObjectOfType<IgnoreSetObjOnTop>() != null)
        {
            Destroy(FindObjectOfType<IgnoreSetObjOnTop>());
            destroy();
            return;
        }
        if(FindObjectOfType<UpdatePrefab>() != null)
        {
            // Returns without destroying, so the check repeats each frame until no UpdatePrefab
            // remains.
            return;
        }
        foreach(Transform content in transform.parent)
        {
            if (content.name.Contains(levelName))
            {
                // Tags are walked from last to first. For tags {A, B}, the B children are moved
                // first and the A children end up after them.
                for(int i = tags.Length -1; i >= 0; i--)
                {
                    // A copy of the child list, so a moved child doesn't make the next one skipped.
                    foreach(Transform child in content.Cast<Transform>().ToList())
                    {
                        if (child.tag.Equals(tags[i]))
                        {
                            child.SetAsLastSibling();
                        }
                    }
                }
                destroy();
                return;
            }
        }
        // Finding no matching sibling also ends the job.
        destroy();
        return;
    }

    private void destroy()
    {
        Destroy(this);
        Destroy(gameObject);
    }

}
