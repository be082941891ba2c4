/*
 * Animates the integer shown in a Text toward a target value. newValueTo waits out the delay, then
 * reads the current number from the text and sets the target. Update moves the value each frame
 * until the duration has passed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TextValueCountTo : MonoBehaviour {

    private Text text;
    private float countDeltaTime = 0.025f;
    private float currentCountTime;

    private float currentValue;
    private float duration;

    private int valueTo;

    private float time;

    void Start()
    {
        text = GetComponent<Text>();
    }

    void Update()
    {
        if (time < duration)
        {
            time += Time.deltaTime;
            // On the last frame the exact target is written, so rounding never leaves it short.
            if (time >= duration)
            {
                currentValue = valueTo;
                text.text = valueTo.ToString();
            }
            else
            {
                float gap = valueTo - currentValue;
                float timeLeft = duration - time;
                // The step is the remaining gap scaled by frame time over time left. Going from
                // 100 to 200 over 0.6 s, a 0.1 s frame leaves 0.5 s, so the value gains 20 and
                // reaches 120.
                currentValue += gap * (Time.deltaTime / timeLeft);
                currentCountTime += Time.deltaTime;
                // The text is refreshed at most once every 0.025 s, showing the value truncated to
                // an int.
                if (currentCountTime > countDeltaTime)
                {
                    currentCountTime -= countDeltaTime;
                    text.text = ((int)currentValue).ToString();
                }
            }
        }
    }

    public void newValueTo(int valueTo, float duration = 0.65f, float delay = 0f)
    {
        StartCoroutine(_newValueTo(valueTo, duration , delay));
    }

    public IEnumerator _newValueTo(int valueTo, float duration = 0.65f, float delay = 0f)
    {
        yield return new WaitForSeconds(delay);
        this.duration = duration;
        time = 0;
        this.valueTo = valueTo;
        currentCountTime = 0;
        // The text must already hold a plain integer, since int.Parse throws otherwise.
        currentValue = int.Parse(text.text);
    }

}
