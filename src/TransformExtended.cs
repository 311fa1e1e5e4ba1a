/*
 * Allows one move per transform at a time. Each start stores a fresh token for the transform in
 * running, and the coroutine keeps stepping only while that token is still the stored one.
 * Starting a new DoAnimate or DoJump on the same transform therefore ends the older move at its
 * next resume.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// Moves a transform over time (a straight line, or an arc for DoJump), run as a coroutine
// of a MonoBehaviour on the same object; StopAnimation ends it.
public static class TransformExtended
{
    static Dictionary<Transform, object> running = new Dictionary<Transform, object>();

    public static void DoAnimate(this Transform transform, Vector3 target, float time)
    {
        object token = Start(transform);
        // Uses the first MonoBehaviour on the object; with none, GetComponent gives null and
        // StartCoroutine throws.
        transform.GetComponent<MonoBehaviour>().StartCoroutine(Animate(transform, target, time, token));
    }

    // speed: units per second toward the target; height: the top of the arc
    public static void DoJump(this Transform transform, Transform target, float speed, float height)
    {
        object token = Start(transform);
        transform.GetComponent<MonoBehaviour>().StartCoroutine(Jump(transform, target, speed, height, token));
    }

    public static void StopAnimation(this Transform transform)
    {
        // Dropping the entry makes IsRunning false, so the coroutine quits at its next resume,
        // leaving the transform where it stopped.
        running.Remove(transform);
    }

    static object Start(Transform transform)
    {
        object token = new object();
        running[transform] = token;
        return token;
    }

    static bool IsRunning(Transform transform, object token)
    {
        object current;
        return running.TryGetValue(transform, out current) && current == token;
    }

    static IEnumerator Animate(Transform transform, Vector3 target, float time, object token)
    {
        Vector3 start = transform.position;
        float timer = 0f;
        while (IsRunning(transform, token))
        {
            timer += Time.deltaTime;
            float k = Mathf.Clamp01(timer / time);
            transform.position = Vector3.Lerp(start, target, k);
            if (k >= 1f)
            {
                // Removing by key clears this move's own entry, since the loop check earlier in
                // this same frame found its token there.
                running.Remove(transform);
                break;
            }
            yield return null;
        }
    }

    static IEnumerator Jump(Transform transform, Transform target, float speed, float height, object token)
    {
        Vector3 start = transform.position;
        // The duration is fixed at the start: 10 units at speed 5 gives 2 s, even if the target
        // then moves.
        float time = Vector3.Distance(start, target.position) / speed;
        float timer = 0f;
        while (IsRunning(transform, token))
        {
            timer += Time.deltaTime;
            float k = Mathf.Clamp01(timer / time);
            // 4k(1-k) is 0 at k 0 and 1 and peaks at 1 when k is 0.5, so the arc rises height
            // above the line midway.
            transform.position = Vector3.Lerp(start, target.position, k) + Vector3.up * (height * 4f * k * (1f - k));
            if (k >= 1f)
            {
                running.Remove(transform);
                break;
            }
            yield return null;
        }
    }
}
