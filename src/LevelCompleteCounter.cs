/*
 * Shows a counting animation while a level-complete countdown runs. Count activates the object and
 * restarts the counting clip, and stopCount hides it and returns to the idle clip. countCompleted
 * fires onCounterComplete only the first time it is called.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Events;

public class LevelCompleteCounter : MonoBehaviour
{
    public string idleAnimation;
    public string countingAnimation;

    private Animator anim;

    private bool counting;
    private bool completed;
    
    public UnityEvent onCounterComplete = new UnityEvent();

    private void Awake()
    {
        anim = GetComponent<Animator>();
        // Counting starts as soon as the object awakes.
        Count();
    }

    public void Count()
    {
        // Repeat calls while counting do nothing, so they do not extend the 3 s auto-hide.
        if (counting)
        {
            return;
        }
        counting = true;
        gameObject.SetActive(true);
        anim.Play(countingAnimation , -1, 0);

        StopAllCoroutines();

        // After 3 s the counter hides itself and clears counting, even if stopCount was never
        // called.
        StartCoroutine(autoDeactive(3f));
    }

    IEnumerator autoDeactive(float time)
    {
        yield return new WaitForSeconds(time);
        gameObject.SetActive(false);
        counting = false;
    }

    public void stopCount()
    {
        if (!counting)
        {
            return;
        }
        counting = false;
        // Deactivating the object also halts its running coroutines.
        gameObject.SetActive(false);
        anim.Play(idleAnimation);
    }

    public bool Counting()
    {
        return counting;
    }

    public void countCompleted()
    {
        // completed is never reset, so the event fires at most once per instance.
        if (completed)
        {
            return;
        }
        completed = true;
        onCounterComplete.Invoke();
    }

}
