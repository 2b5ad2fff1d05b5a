using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays a random burst of screen effects. On Start every effect is hidden and its child tweens are
/// cached. Play scatters the effects to random positions inside the configured rectangle and shows
/// them one by one after random delays. A single Finish call resets every tween and hides the
/// effects again. isPlaying blocks overlapping plays until Finish runs.
/// </summary>
public class TweenScreenEffect : MonoBehaviour
{
    public GameObject[] effects;

    public float up;
    public float down;
    public float left;
    public float right;

    public float timeUp;
    /// <summary>
    /// Each effect's start delay is drawn between timeUp and timeDown, which default to 0 and 0.6
    /// seconds.
    /// </summary>
    public float timeDown = 0.6f;

    private bool isPlaying;

    /// <summary>
    /// Number of the last effect started in this play. It is -1 before the first PlaySingle and is
    /// reset by Finish.
    /// </summary>
    private int currentPlayIndex = -1;

    private float singleFinishTime;
    private float finishTime;

    private List<UITweener[]> uiTweeners = new List<UITweener[]>();

    void Start()
    {
        // The length of one effect is taken from the first effect only: the largest delay plus
        // duration among its child tweens.
        UITweener[] tween = effects[0].GetComponentsInChildren<UITweener>();
        float time = float.MinValue;
        for (int i = 0; i < tween.Length; i++)
        {
            float temp = tween[i].delay + tween[i].duration;
            if (temp >= time)
                time = temp;
        }
        singleFinishTime = time;
        for (int i = 0; i < effects.Length; i++)
        {
            uiTweeners.Add(effects[i].GetComponentsInChildren<UITweener>());
            effects[i].SetActive(false);
        }
    }

    public void Play()
    {
        if (isPlaying)
            return;

        isPlaying = true;

        for (int i = 0; i < effects.Length; i++)
        {
            // The x value comes from left..right and the y value from up..down.
            effects[i].transform.localPosition = new Vector3(UnityEngine.Random.Range(left, right), UnityEngine.Random.Range(up, down), 0);
        }
        float t = float.MinValue;

        List<float> times = new List<float>();
        for (int i = 0; i < effects.Length; i++)
        {
            float time = UnityEngine.Random.Range(timeUp, timeDown);
            times.Add(time);
            if (time >= t)
                t = time;
        }
        // Finish waits for the latest start plus one effect length plus 0.5 s. For example, a
        // latest delay of 0.5 and an effect length of 1.0 give 2.0 s.
        finishTime = singleFinishTime + t + 0.5f;

        for (int i = 0; i < effects.Length; i++)
        {
            Invoke("PlaySingle", times[i]);
        }

        Invoke("Finish", finishTime);
    }

    void PlaySingle()
    {
        // Each scheduled call starts the next effect in index order, whatever delay fired it. The
        // random delays therefore set the timing and the array order sets which effect appears.
        currentPlayIndex++;
        for (int i = 0; i < uiTweeners[currentPlayIndex].Length; i++)
        {
            // Rewinding before PlayForward makes an effect replay from its start on every burst.
            uiTweeners[currentPlayIndex][i].ResetToBeginning();
            uiTweeners[currentPlayIndex][i].PlayForward();
        }
        effects[currentPlayIndex].SetActive(true);
    }

    void Finish()
    {
        currentPlayIndex = -1;
        isPlaying = false;
        for (int i = 0; i < uiTweeners.Count; i++)
        {
            for (int j = 0; j < uiTweeners[i].Length; j++)
            {
                uiTweeners[i][j].ResetToBeginning();
            }
        }
        for (int i = 0; i < effects.Length; i++)
        {
            effects[i].SetActive(false);
        }
    }
}
