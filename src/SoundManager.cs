/*
 * Caches AudioSources from scene objects once in Start and exposes Play methods for match result,
 * bat hit, batsman running, umpire calls and crowd cheer. Meaning comes from component order on
 * each GameObject: on winPanel index 0 is the win sound and 1 the loss sound, on batsman index 0
 * is running and 1 cancel, and on the umpire the order must match UmpireSounds. The Init methods
 * for winPanel, bat and batsman skip a missing object; the umpire and crowd ones do not.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundManager : MonoBehaviour
{
    /// <summary>
    /// Values double as indices into umpireSounds, so the umpire needs at least six AudioSources in
    /// this order.
    /// </summary>
    public enum UmpireSounds { Four = 0, Six, NoBall, WideBall, FreeBall, Out };

    public GameObject winPanel;
    AudioSource[] matchStatusSounds;

    public GameObject bat;
    AudioSource[] batHitSounds;

    public GameObject batsman;
    AudioSource batsmanRunningSound;
    AudioSource batsmanCancelRunningSound;

    public GameObject umpire;
    AudioSource[] umpireSounds;

    public GameObject crowdCheer;
    AudioSource crowdSound_small;

    void Start()
    {
        InitMatchStatusSounds();
        InitBatHitSounds();
        InitBatsmanRunningSound();
        InitUmpireSounds();
        InitCrowdSound();
    }

    /****************************************/
    // methods to init various stuff

    void InitMatchStatusSounds()
    {
        if (winPanel != null)
        {
            matchStatusSounds = winPanel.GetComponents<AudioSource>();
        }
    }

    public void PlayMatchStatusSound()
    {
        // Tournament matches use WonPrevMatch and single-player matches use
        // GameManager.instance.called; any other match type plays nothing but still prints.
        if(MatchTypeSelection.instance.matchType == MatchType.Tournament)
        {
            if (TournamentManger.instance.WonPrevMatch)
            {
                matchStatusSounds[0].Play();
            }
            else
            {
                matchStatusSounds[1].Play();
            }
        }
        else if (MatchTypeSelection.instance.matchType == MatchType.SinglePlayer)
        {
            if (GameManager.instance.called)
            {
                matchStatusSounds[0].Play();
            }
            else
            {
                matchStatusSounds[1].Play();
            }
        }
        
        print("Match Status Sound Played");
    }

    void InitBatHitSounds()
    {
        if (bat != null)
        {
            batHitSounds = bat.GetComponents<AudioSource>();
        }
    }

    public void PlayBatHitSound(int index)
    {
        batHitSounds[index].Play();
        print("Bat hit Sound played");
    }
    

    /****************************************/
    // methods to init and functionality of batsman running sounds

    void InitBatsmanRunningSound()
    {
        if (batsman != null)
        {
            AudioSource[] tempArr = batsman.GetComponents<AudioSource>();
            batsmanRunningSound = tempArr[0];
            batsmanCancelRunningSound = tempArr[1];
        }
    }

    public void PlayBatsmanRunningSound()
    {
        // Checking isPlaying keeps repeated calls from restarting the clip from the beginning.
        if (!batsmanRunningSound.isPlaying)
        {
            batsmanRunningSound.Play();
        }

        print("Running Sound Playing");
    }

    public void PlayBatsmanCancelRunningSound()
    {
        batsmanRunningSound.Stop();
        batsmanCancelRunningSound.Play();

        print("Cancel Running Sound Playing");
    }

    public void StopBatsmanRunningSound()
    {
        if (batsmanRunningSound.isPlaying)
        {
            batsmanRunningSound.Stop();
        }

        if (batsmanCancelRunningSound.isPlaying)
        {
            batsmanCancelRunningSound.Stop();
        }

        print("Stoppped Running Sound");
    }

    /****************************************/
    // methods to init and functionality of umpire sounds

    void InitUmpireSounds()
    {
        umpireSounds = umpire.GetComponents<AudioSource>();
    }

    public void PlayUmpireSound(UmpireSounds index)
    {
        umpireSounds[(int)index].Play();

        if (index == UmpireSounds.NoBall)
        {
            float delayTime = umpireSounds[(int)UmpireSounds.NoBall].clip.length;
            // Schedules the free-ball call after the no-ball clip plus 0.2 seconds, e.g. a 1.5 s
            // clip plays it at 1.7 s.
            umpireSounds[(int)UmpireSounds.FreeBall].PlayDelayed(delayTime + 0.2f);

            print("Free Hit mein aaya bhai");
        }

        print("Umpire sound Played");
    }

    /****************************************/
    // methods to init and functionality of crowd cheer sound

    void InitCrowdSound()
    {
        crowdSound_small = crowdCheer.GetComponent<AudioSource>();
    }

    public void PlayCrowdCheerSmall2()
    {
        crowdSound_small.Play();
    }

}
