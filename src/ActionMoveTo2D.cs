/*
 * Eases a transform's x and y toward a target point over a set duration, keeping z. It waits out
 * the delay first. Each frame it moves a share of the remaining distance that is frame time over
 * time left. It ends by snapping to the target and destroying itself. It uses unscaled time, so it
 * ignores Time.timeScale.
 */
using UnityEngine;

public class ActionMoveTo2D : TransformAction
{
    Vector2 position;
    float time;

    public void init(Vector2 position, float duration, Vector2 pivot, float delay = 0)
    {
        this.delay = delay;
         this.position = position;
        time = duration;
        initialized = true;
    }
    void Start()
    {

    }
    void Update()
    {
        if (initialized)
        {
            float deltaTime = Time.unscaledDeltaTime;
            if (delay > 0)
            {
                delay -= deltaTime;
                return;
            }
            // Delay went below zero on the frame it ran out. That overshoot is added back so the
            // leftover time counts toward the move and is not lost.
            if (delay < 0)
            {
                deltaTime += -delay;
                delay = 0;
            }
            if (time < 0)
            {
                transform.position = new Vector3(position.x, position.y, transform.position.z);
                Destroy(this);
            }
            else
            {

                // Moves by a fraction of the remaining distance that is frame time over remaining
                // time. For example, with time 1 and frames of 0.25, the fractions are 1/4, 1/3,
                // 1/2 and then 1. Vector2.Lerp clamps the fraction at 1, so when time is 0 or
                // shorter than the frame the object lands on the target.
                Vector2 lerp = Vector2.Lerp(transform.position, position, deltaTime / time);
                transform.position = new Vector3(lerp.x, lerp.y, transform.position.z);
            }
            time -= deltaTime;
        }
    }
}
