/*
 * Implements the parameter row for a prefab whose children are, in order, the value Text, the
 * label Text and a RawImage icon. Awake caches them by index, so the child order must not change.
 */
using UnityEngine;
using UnityEngine.UI;

public class InformParameterController : InformParameterInterface
{
    private Text label;
    private Text text;
    private RawImage icon;

    private void Awake()
    {
        label = transform.GetChild(1).GetComponent<Text>();
        text = transform.GetChild(0).GetComponent<Text>();
        icon = transform.GetChild(2).GetComponent<RawImage>();
    }

    public override void setValue(int value)
    {
        text.text = value.ToString();
    }

    public override void setValue(string value)
    {
        text.text = value;
    }

    public override void setName(string name)
    {
        label.text = name;
    }

    public override void setIcon(string icon)
    {
        // Icon names are Resources paths. A missing texture leaves the current icon in place and
        // only logs the name.
        Texture2D texture = Resources.Load(icon, typeof(Texture2D)) as Texture2D;
        if(texture != null)
        {
            this.icon.texture = texture;
        }
        if (texture == null)
        {
            Debug.Log("Not found icon " + icon);
        }
    }
}
