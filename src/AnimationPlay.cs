using System.Collections;
using UnityEngine;

/// <summary>
/// Plays an Animation clip, optionally by unscaled time so it runs while the game is paused.
/// </summary>
public static class AnimationPlay {
    public static IEnumerator Play(Animation animation, string clipName, bool useTimeScale) {
        AnimationState state = animation[clipName];
        animation.Play(clipName);
        if (useTimeScale) yield break;
        while (state.time < state.length) {
            yield return null;
            state.time += Time.unscaledDeltaTime;
            animation.Sample();
        }
    }
}
