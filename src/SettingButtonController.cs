/*
 * Toggles a Content child with an animator bool named show. Closing keeps the child active for 1 s
 * before deactivating it, and a new toggle cancels that pending hide.
 */
using UnityEngine;
using System.Collections;

public class SettingButtonController : MonoBehaviour {
    private bool show;
    private Transform content;

    private string showkey = "show";

    private void Awake()
    {
        content = transform.Find("Content");
        // Content starts at zero scale; the Vector2 becomes a Vector3 with z 0.
        content.localScale = new Vector2(0f, 0f);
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
