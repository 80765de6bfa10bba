/*
 * Turns its GameObject off after the delay passed to Disable, counting frame time in Update;
 * calling Disable again while running keeps the elapsed time.
 */
using UnityEngine;

public class ParticleEffect : MonoBehaviour {

    private float mTimer;
    private bool startTimer;

    private float mTime = 1f;
    private void Update () {
        if (startTimer) {
            mTimer += Time.deltaTime;
            if (mTimer >= mTime) {
                startTimer = false;
                mTimer = 0;
                gameObject.SetActive (false);
            }
        }
    }

    public void Disable (float time_) {
        mTime = time_;
        startTimer = true;
    }
}
