/*
 * Runs a drag magnifier. While enabled, pressing outside the toggle button shows a mini camera and
 * its image, the camera follows the pointer while the button is held, and releasing hides both.
 * The enabled flag is read from PlayerPrefs in Awake and changed through setMagnify, which
 * persists it. onUsing records whether the magnifier is in use and can also be set from outside.
 */
using UnityEngine;
using System;

public class MagnifyController : MonoBehaviour {

    private Transform minicamera;
    private Transform image;

    public RectTransform button;
    public bool onUsing; // AS GLOBAL VARIABLE LIKE PUBLIC

    private bool isEnable;
    /// <summary>
    /// Stored as 1 when on and deleted when off; a missing key reads as off.
    /// </summary>
    private string magnifyPrefKey = "Magnify";

    void Awake()
    {
        isEnable = isMagnifyEnable();
    }

    public bool _onUsing
    {
        get {
            return onUsing;
        }
        set {
            onUsing = value;
        }
    }

    void Start()
    {
        // Child order matters: child 1 is the camera and child 2 its display image.
        // setMagnify(false) needs these set, so it must not run before Start.
        minicamera = transform.GetChild(1);
        image = transform.GetChild(2);
    }

    void Update()
    {
        if (!isEnable)
        {
            return;
        }

        //Detect and set camera to mouse position
        Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

        if (Input.GetMouseButtonDown(0))
        {            
            // A press inside the toggle button's rect, tested in the button's local space, does
            // not open the magnifier.
            if (button.rect.Contains(button.InverseTransformPoint(mousePos)))
            {
                return;
            }

            minicamera.gameObject.SetActive(true);
            image.gameObject.SetActive(true);
            onUsing = true;
        }
        if (minicamera.gameObject.activeSelf && Input.GetMouseButton(0))
        {
            // Only x and y follow the pointer; the camera keeps its own depth.
            minicamera.transform.position = new Vector3(mousePos.x, mousePos.y, minicamera.transform.position.z);
        }
        if (Input.GetMouseButtonUp(0))
        {
            minicamera.gameObject.SetActive(false);
            image.gameObject.SetActive(false);
            onUsing = false;
        }

        // If onUsing and the camera's active state disagree, for example after onUsing is set from
        // outside, both objects follow onUsing. They stay hidden while the pointer is over the
        // image itself.
        if(onUsing != minicamera.gameObject.activeSelf)
        {
            bool show = onUsing;
            bool contain = image.GetComponent<RectTransform>().rect.Contains(image.InverseTransformPoint(mousePos));
            if (contain)
            {
                show = false;
            }
            minicamera.gameObject.SetActive(show);
            image.gameObject.SetActive(show);
        }
    }

    public bool isMagnifyEnable()
    {
        return PlayerPrefs.GetInt(magnifyPrefKey, 0) == 1;
    }

    public void setMagnify(bool enable)
    {
        isEnable = enable;
        if (enable)
        {
            PlayerPrefs.SetInt(magnifyPrefKey, 1);
        }
        else
        {
            PlayerPrefs.DeleteKey(magnifyPrefKey);
        }
        // Save writes the change to disk at once rather than waiting for application quit.
        PlayerPrefs.Save();
        if (!enable)
        {
            minicamera.gameObject.SetActive(false);
            image.gameObject.SetActive(false);
        }
    }
    
}
