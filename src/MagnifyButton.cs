/*
 * Toggle button for the magnifier. It shows the child for the current on/off state and forwards
 * the choice to MagnifyController, which also saves it.
 */
using UnityEngine;

public class MagnifyButton : MonoBehaviour {
    public MagnifyController magnify;

    private string onButton;
    private string offButton;


    /// <summary>
    /// Fixed names of the two state children, passed to UniGOFunc.showChilds.
    /// </summary>
    public MagnifyButton()
    {
        onButton = "MagnifyOn";
        offButton = "MagnifyOff";
    }

	// Use this for initialization
	void Start () {
        // Reads the stored setting, so the button matches the state saved earlier.
        UniGOFunc.showChilds(transform, new string[] { magnify.isMagnifyEnable() ? onButton : offButton });
    }
	
    public void showMaginfy(bool show)
    {
        //Important : when turn off , turn off isEnable - optimize program
        if (show)
        {
            magnify.setMagnify(true);
        }
        else
        {
            magnify.setMagnify(false);
        }
        UniGOFunc.showChilds(transform, new string[] { show ? onButton : offButton });

        magnify.setMagnify(show);
    }
}
