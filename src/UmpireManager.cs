/*
 * Applies the umpire's decision for a delivery and runs the pause that follows it. PlayState acts
 * only while AnimationPlayed is false, and sets it at the end, so a second call does nothing until
 * the flag is cleared through its setter. It resets the fielders, updates runs, extras or wickets,
 * fires animator, particle and sound cues, and schedules ActiveUmpireCamera 0.25 s later. That
 * method parks the ball and schedules ResetLevel. The isOut and canShowAd flags carry the outcome
 * from PlayState to ResetLevel, which chooses the batsman exit and entry views, the ad camera, or
 * a plain reset.
 */
using System.Collections;
using UnityEngine;

public class UmpireManager : MonoBehaviour
{
    public static UmpireManager instance;

    Animator m_Animator;

    public Ball ball;

    /// <summary>
    /// Gate for PlayState. In this class it is set only at the end of PlayState and cleared only
    /// through the public AnimationPlayed setter.
    /// </summary>
    bool animationPlayed;
    /// <summary>
    /// Set by an Out decision. OffParticle reads it, and ResetLevel reads it and clears it.
    /// </summary>
    bool isOut;
    bool canShowAd;
    /// <summary>
    /// Counts no-balls and wides. Each adds one here, alongside the one run it also adds to
    /// RunManager.
    /// </summary>
    int _extras;

    public Animator ParticleAnim;

    public int Extras
    {
        get
        {
            return _extras;
        }

        set
        {
            _extras = value;
        }
    }

    public bool AnimationPlayed
    {
        get
        {
            return animationPlayed;
        }

        set
        {
            animationPlayed = value;
        }
    }

    void Awake()
    {
        instance = this;
        m_Animator = GetComponent<Animator>();
        ball = FindObjectOfType<Ball>();
    }

    public void PlayState(UmpireState state)
    {
        SoundManager soundManager = FindObjectOfType<SoundManager>();
        if (!AnimationPlayed)
        {
            Fielder[] fielders = FindObjectsOfType<Fielder>();
            foreach (Fielder fielder in fielders)
            {
                fielder.RemoveActionColliders();
                fielder.ResetEverything();
            }

            GameManager.instance.IsRunPanelActive = false;
            Batsman.instance.CanAIRun = false;

            // This runs for every state, including ThirdUmpire, DeadBall and LegBy, which
            // otherwise only set an animator trigger.
            Invoke("ActiveUmpireCamera", 0.25f);

            if (state == UmpireState.Four)
            {
                RunManager.instance.Run += 4;
                RunManager.instance.TotalFour++;
                OverManager.temp = 0;
                m_Animator.SetTrigger("Four");
                Batsman.instance.AddRunToBatsman(4);
                canShowAd = true;
                ParticleAnim.SetTrigger("four");
                Invoke("OffParticle", 3f);
                soundManager.PlayUmpireSound(SoundManager.UmpireSounds.Four);
            }

            else if (state == UmpireState.Six)
            {
                canShowAd = true;
                // A ball that touched the ground is scored as a four: Run gains 4 and TotalFour
                // rises. Both branches set canShowAd.
                if (Ball.instance.IsGroundTouch)
                {
                    RunManager.instance.Run += 4;
                    RunManager.instance.TotalFour++;
                    OverManager.temp = 0;
                    m_Animator.SetTrigger("Four");
                    Batsman.instance.AddRunToBatsman(4);
                    ParticleAnim.SetTrigger("four");
                    Invoke("OffParticle", 3f);
                }
                else
                {
                    RunManager.instance.Run += 6;
                    OverManager.temp = 0;
                    m_Animator.SetTrigger("Six");
                    Batsman.instance.AddRunToBatsman(6);
                    ParticleAnim.SetTrigger("six");
                    Invoke("OffParticle", 3f);
                }
                // The same ground-touch test picks the four or six call, so the sound matches the
                // score above.
                soundManager.PlayUmpireSound(Ball.instance.IsGroundTouch ? SoundManager.UmpireSounds.Four : SoundManager.UmpireSounds.Six);
            }

            else if (state == UmpireState.NoBall)
            {
                // No-ball and wide each add one run and one extra, reset OverManager.temp and call
                // OverWrapped(false). Only the no-ball also clears GameManager's NoBall and
                // CanFreeHitReset.
                RunManager.instance.Run += 1;
                Extras++;
                OverManager.temp = 0;
                OverManager.instance.OverWrapped(false);
                m_Animator.SetTrigger("NoBall");
                GameManager.instance.NoBall = false;
                GameManager.instance.CanFreeHitReset = false;
                soundManager.PlayUmpireSound(SoundManager.UmpireSounds.NoBall);
            }

            else if (state == UmpireState.WideBall)
            {
                RunManager.instance.Run += 1;
                Extras++;
                OverManager.temp = 0;
                OverManager.instance.OverWrapped(false);
                m_Animator.SetTrigger("WideBall");
                soundManager.PlayUmpireSound(SoundManager.UmpireSounds.WideBall);
            }

            else if (state == UmpireState.ThirdUmpire)
            {
                m_Animator.SetTrigger("ThirdUmpire");
            }

            else if (state == UmpireState.DeadBall)
            {
                m_Animator.SetTrigger("DeadBall");
            }

            else if (state == UmpireState.Out)
            {
                // ScoreCardManager runs before Wicket and BowlerWicket are incremented, and
                // CheckHattrick runs after both increments.
                GameManager.instance.ScoreCardManager();
                WicketManager.instance.Wicket++;
                WicketManager.instance.BowlerWicket++;
                Debug.Log("Wicket incremented [Out here] and check for overchange: ");
                Debug.Log("test for next bowler: wickets: " + WicketManager.instance.BowlerWicket);
                OverManager.instance.CheckHattrick();

                // With a batting AI the next batsman comes in now. With a bowling AI, OffParticle
                // brings the next batsman 3 s later, while isOut is still true.
                if (AIManager.instance.IsBattingAI)
                {
                    Batsman.instance.GetNextBatsman();
                }

                m_Animator.SetTrigger("Out");
                isOut = true;
                BatsmanRunCollider.Run = 0;
                ParticleAnim.SetTrigger("out");
                Invoke("OffParticle", 3f);
                soundManager.PlayUmpireSound(SoundManager.UmpireSounds.Out);

            }

            else if (state == UmpireState.LegBy)
            {
                m_Animator.SetTrigger("LegBy");
            }

            AnimationPlayed = true;
        }
    }


    public void ActiveUmpireCamera()
    {
        // Drops any pending ResetLevel, so only the one scheduled below runs.
        CancelInvoke("ResetLevel");
        StaticCamera.instance.ui.SetActive(false);
        CameraManager.instance.ResetCameraToUmpire();
        WicketKeeperAnim.instance.CancelInvoke("Reset");
        // If the cached ball is null it is found again by type. Either way the ball has physics
        // turned off, is unparented, and is moved to (1000, 1000, 1000).
        if (ball)
        {
            ball.UsePhysics = false;
            ball.transform.parent = null;
            ball.transform.position = Vector3.one * 1000f;
        }
        else
        {
            ball = FindObjectOfType<Ball>();
            ball.UsePhysics = false;
            ball.transform.parent = null;
            ball.transform.position = Vector3.one * 1000f;
        }

        // The wait is 6 s on a free hit and 3 s otherwise. Adding the 0.25 s before this method,
        // ResetLevel runs 3.25 s or 6.25 s after PlayState.
        if (GameManager.instance.FreeHit)
        {
            Invoke("ResetLevel", 6f);
        }
        else
        {
            Invoke("ResetLevel", 3f);
        }
    }

    void ResetLevel()
    {
        // Out takes priority over the ad. After a boundary canShowAd is true and isOut is false,
        // so the ad camera shows. A dot ball or an extra reaches the plain reset.
        if (isOut)
        {
            isOut = false;
            StartCoroutine(BatsmanExitEntry());
        }
        else if (canShowAd)
        {
            canShowAd = false;
            StaticCamera.instance.ShowAdCamera();
        }
        else
        {

            GameManager.instance.ResetEverything();
        }

        // Whichever branch ran, the object holding CameraSmoothLookAt switches back to
        // SmoothFollow.
        FindObjectOfType<CameraSmoothLookAt>().GetComponent<SmoothFollow>().enabled = true;
        FindObjectOfType<CameraSmoothLookAt>().enabled = false;
    }

    IEnumerator BatsmanExitEntry()
    {
        StaticCamera.instance.EnableExitView();
        // The exit view holds 2 s and the entry view 3 s, so the reset comes 5 s after ResetLevel.
        yield return new WaitForSeconds(2f);
        StaticCamera.instance.DisableExitView();
        StaticCamera.instance.EnableEntryView();
        yield return new WaitForSeconds(3f);
        StaticCamera.instance.DisableEntryView();
        GameManager.instance.ResetEverything();
    }

    void OffParticle()
    {
        ParticleAnim.enabled = false;
        // OffParticle fires 3 s after PlayState, before ResetLevel clears isOut at 3.25 s or
        // later, so an Out still reads true here.
        if (AIManager.instance.IsBowlerAI && isOut)
        {
            Batsman.instance.GetNextBatsman();
        }
        // The particle animator stays off for 1 s, and then OnParticle turns it back on.
        Invoke("OnParticle", 1f);
    }

    void OnParticle()
    {
        ParticleAnim.enabled = true;
    }
}
