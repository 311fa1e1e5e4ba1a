/*
 * Counts a run in the static Run each time the batsman enters this trigger, unless the run was
 * cancelled, and then resets OverManager.temp. Either batsman is then told to stop running.
 * RunToAdd returns the running total.
 */
using UnityEngine;

public class BatsmanRunCollider : MonoBehaviour {

    public static BatsmanRunCollider instance;

    public static int Run;

    public void Awake() {
        instance = this;
    }

    public int RunToAdd() {
        return Run;

    }

    protected void OnTriggerEnter(Collider other) {
        if (other.CompareTag("Batsman")) {
            if (!Batsman.instance.isRunCancel) {
                Run++;
                OverManager.temp = 0;
            }
            other.GetComponent<Batsman>().StopRunning();
        }

        if (other.CompareTag("OpponentBatsman")) {
            other.GetComponent<OpponentBatsman>().oppositeBatsmanStopRun();
        }
    }
}
