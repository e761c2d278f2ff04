/*
 * Plays a timed spray effect: after half a second, it shows and hides two smoke images in an
 * overlapping sequence three times, with a spray sound each time, then calls OnFinished.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityToolbag;

public class AntisepticTool : CacheBehaviour {
    public Image Smoke1;

    public Image Smoke2;

    public Action OnFinished;

    void Awake() {
        Smoke1.gameObject.SetActive(false);
        Smoke2.gameObject.SetActive(false);
    }

    public void StartGame() {
        StartCoroutine(StartGameCoroutine());
    }

    /// <summary>
    /// Runtime is 0.5 s of delay plus three 0.75 s cycles, about 2.75 s in all; there is no wait
    /// after Smoke2 hides, so OnFinished fires right then.
    /// </summary>
    IEnumerator StartGameCoroutine() {
        var quarterSecond = new WaitForSeconds(0.25f);

        yield return quarterSecond;
        yield return quarterSecond;

        for (var i = 0; i < 3; ++i) {
            AudioManager.Instance.PlaySoundEffect("UI/medical_spray_use", 1f, 0f, true);
            Smoke1.gameObject.SetActive(true);
            yield return quarterSecond;
            Smoke2.gameObject.SetActive(true);
            yield return quarterSecond;
            Smoke1.gameObject.SetActive(false);
            yield return quarterSecond;
            Smoke2.gameObject.SetActive(false);
        }

        if (OnFinished != null) OnFinished.Invoke();
    }
}
