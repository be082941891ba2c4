/*
 * Abstract MonoBehaviour base for a UI row that takes a value, a name and an icon given by
 * resource name.
 */
using UnityEngine;

public abstract class InformParameterInterface : MonoBehaviour
{
    public abstract void setValue(int value);

    public abstract void setValue(string value);

    public abstract void setName(string name);

    public abstract void setIcon(string icon);
}
