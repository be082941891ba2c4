/*
 * Shows the earned stars by hiding the inner image of each star child past the count. starAudio
 * plays for a given star only if that star is shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelComplete_StarController : MonoBehaviour {

    public AudioClip starAudio;

    public Sprite starEnable;
    public Sprite starDisable;

    private AudioSource audioSource;

	// Use this for initialization
	void Start () {
        audioSource = GetComponent<AudioSource>();
	}
	
    private void setStar(int number)
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            // With 3 stars and value 1, children 1 and 2 are hidden. Images below the count are
            // left as they are, not re-enabled.
            if (i >= number)
            {
                transform.GetChild(i).GetChild(0).GetComponent<Image>().enabled = false;
            }
        }
    }

    public void setValue(int value)
    {
        setStar(value);
    }

    public void playSound(int id)
    {
        // Each star child must have an Image on its own first child.
        if (transform.GetChild(id).GetChild(0).GetComponent<Image>().enabled)
        {
            audioSource.PlayOneShot(starAudio);
        }
    }
}
