/*
 * Plays clips loaded by name from Resources in an endless random sequence, one after another. With
 * dontDestroyOnLoad set, the first instance survives scene loads and later copies destroy
 * themselves. Start gets the AudioSource and starts playSoundLoop, which picks a clip, plays it
 * through playSound and schedules itself again after that clip's length.
 */
using UnityEngine;
using System.Collections;

public class AutomaticLoopAudioController : MonoBehaviour {

    public string[] audioName;
    AudioSource audioSource;
    public static AutomaticLoopAudioController instance;
    public bool dontDestroyOnLoad = true;

    /// <summary>
    /// Static, so the no-repeat rule also holds across instances and scene loads.
    /// </summary>
    private static int lastID = -1;

	void Start () {
        if (dontDestroyOnLoad)
        {
            if (instance == null)
            {
                instance = this;
                DontDestroyOnLoad(gameObject);
            }
            else
            {
                Destroy(gameObject);
                return;
            }
        }
        audioSource = GetComponent<AudioSource>();
        StartCoroutine(playSoundLoop(0));
    }
	
    IEnumerator playSoundLoop(float delay)
    {
        yield return new WaitForSeconds(delay);
        int randomID = UnityEngine.Random.Range(0,audioName.Length);
        // With two or more names, it rerolls until the pick differs from the previous one; a
        // single name simply repeats.
        if (audioName.Length > 1)
        {
            while(lastID == randomID)
            {
                randomID = UnityEngine.Random.Range(0, audioName.Length);
            }
        }
        lastID = randomID;
        float length = playSound(randomID);
        // Each run starts a fresh coroutine for the next clip instead of looping, so the chain
        // goes on while this object lives.
        StartCoroutine(playSoundLoop(length));
    }

    float playSound(int id)
    {
        audioSource.Stop();
        audioSource.clip = Resources.Load(audioName[Mathf.Max(0, Mathf.Min(id, audioName.Length))], typeof(AudioClip)) as AudioClip;
        audioSource.Play();

        return (audioSource.clip.length);
    }

    public void destroyBackgroundMusic()
    {
        if (dontDestroyOnLoad)
        {
            Destroy(instance.gameObject);
            instance = null;
        }
        Destroy(gameObject);
    }
	
}
