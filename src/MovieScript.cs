/*
 * Runs a timed movie-camera mode: MovieCam starts a countdown and sets GameMain.movieMode, and
 * Update counts it down each frame until CancelMovieCam restores the FollowCam.
 */
using System;
using UnityEngine;

[Serializable]
public class MovieScript : MonoBehaviour {
    public float movieCamTimer;

    public MovieScript() {
    }

    public virtual void Update() {
        // Cancels only once the timer drops below zero, so a timer of 0 still lasts one more
        // frame.
        if (!(movieCamTimer < 0)) {
            movieCamTimer -= Time.deltaTime;
            return;
        }
        movieCamTimer = 1;
        CancelMovieCam();
    }

    public virtual void MovieCam(float timer) {
        movieCamTimer = timer;
        GameMain.movieMode = true;
        enabled = true;
    }

    public virtual void CancelMovieCam() {
        ((FollowCam)GetComponent(typeof(FollowCam))).RestoreCam();
        GameMain.movieMode = false;
        enabled = false;
    }

    public virtual void Main() {
    }
}
