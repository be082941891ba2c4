/*
 * Toggles a Content child with an animator bool named show. Opening activates it at once, closing
 * leaves it active for 1 s before deactivating it, and a new toggle cancels any pending hide.
 */
using UnityEngine;
using System.Collections;

public class RollButtonController : MonoBehaviour {
    private bool show;
    private Transform content;

    private string showkey = "show";

    private void Awake()
    {
        content = transform.Find("Content");
    }

    public void showSetting()
    {
        show = !show;
        StopAllCoroutines();
        if (show)
        {
            content.gameObject.SetActive(true);
        }
        else
        {
            StartCoroutine(hideContent(1));
        }
        GetComponent<Animator>().SetBool(showkey, show);
    }

    IEnumerator hideContent(float time)
    {
        yield return new WaitForSeconds(time);
        content.gameObject.SetActive(false);
    }

}
