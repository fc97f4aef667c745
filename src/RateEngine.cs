/*
 * Shows a rate dialog at most once every dayInterval days and keeps the last show time in
 * PlayerPrefs as a string of milliseconds. Accepting sets is_rated, which stops later dialogs
 * unless showAgainAfterReview is on. RequestNativeReview separately limits native review requests
 * to one per 30 days, under its own key.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class RateEngine : MonoBehaviour {

    public GameObject rateDlg;
    public Button okBtn;
    public Button noBtn;

    public string googleUrl;
    public string iTuneUrl;
    public string amazonUrl;
    public bool showAgainAfterReview = false;
    public bool autoCheck = true;
    public int dayInterval = 3;

    private long lastShowTime;
    /// <summary>
    /// 24 × 60 × 60 × 1000 = 86,400,000 ms.
    /// </summary>
    private const long sDayInMillySecond = 24 * 60 * 60 * 1000;
	private const long sDebugValue = 1000;
    /// <summary>
    /// When sIsDebug is true, a "day" shrinks to sDebugValue ms, so a dayInterval of 3 waits 3,000
    /// ms.
    /// </summary>
    private const bool sIsDebug = false;
    // Use this for initialization
    void Start() {
        CheckGameObject(rateDlg);
        CheckGameObject(okBtn);
        CheckGameObject(noBtn);
        okBtn.onClick.AddListener(OnOkBtnClick);
        noBtn.onClick.AddListener(OnNoBtnClick);
        if (autoCheck) {
            checkShowTime();
        }
    }

    public void checkShowTime() {
        int hasRated = PlayerPrefs.GetInt("is_rated", 0);
        // Once rated, the dialog stays hidden unless showAgainAfterReview is set.
        if (hasRated == 1 && !showAgainAfterReview) {
            return;
        }
        long curTime = TimeHelper.getCurTimeInMillySecond();
        // With no stored time, lastShowTime stays 0. The gap is then the whole current time, so
        // the first check shows the dialog.
        getLastShowTime();
        long daysInMillySecond = sIsDebug ? sDebugValue : sDayInMillySecond;
        // The gap must be strictly greater. Example: with dayInterval 3, exactly 259,200,000 ms
        // does not show the dialog.
        if (curTime - lastShowTime > dayInterval * daysInMillySecond) {
            showRateDlg();
        }
    }

    private void getLastShowTime() {
        string lastShowTimeStr = PlayerPrefs.GetString("last_show_time");
        if (string.IsNullOrEmpty(lastShowTimeStr)) {
            return;
        }
        try {
            // On a parse failure the earlier lastShowTime is kept.
            lastShowTime = System.Convert.ToInt64(lastShowTimeStr);
            Debug.Log("getLastShowTime:" + lastShowTime);
        } catch (Exception e) {
            Debug.LogError(e.ToString());
        }
    }

    private void setLastShowTime() {
        lastShowTime = TimeHelper.getCurTimeInMillySecond();
        PlayerPrefs.SetString("last_show_time", string.Empty + lastShowTime);
    }

	void CheckGameObject(UnityEngine.Object obj) {
		if (obj == null) {
			Debug.LogException(new UnityException("checkGameObject error"));
		}
	}

	public void showRateDlg() {
        rateDlg.SetActive(true);
        // The time is recorded when the dialog is shown, so the interval counts from the show and
        // not from the dismissal.
        setLastShowTime();
	}

	void dismissRateDlg() {
		rateDlg.SetActive(false);
	}

	void OnOkBtnClick() {
        Application.OpenURL(googleUrl);
        // Only the OK button marks the app as rated. The No button just closes the dialog.
        PlayerPrefs.SetInt("is_rated", 1);
		dismissRateDlg ();
	}

	void OnNoBtnClick() {
		dismissRateDlg ();
	}

    public static void RequestNativeReview() {
        //定义时检查
        long curTime = TimeHelper.getCurTimeInMillySecond();
        // This key is separate from last_show_time, so the native request and the dialog keep
        // independent timers.
        string lastReviewTimeStr = PlayerPrefs.GetString("last_native_review_time");
        if (string.IsNullOrEmpty(lastReviewTimeStr)) {
            try {
                // The timestamp is written only if RequestReview does not throw. After an
                // exception, the next call tries again.
                NativeReviewRequest.RequestReview();
                PlayerPrefs.SetString("last_native_review_time", string.Empty + TimeHelper.getCurTimeInMillySecond());
            } catch (Exception) {
                return;
            }
        } else {
            long lastShowTime = 0;
            try {
                // An unparsable value leaves lastShowTime at 0, so the request goes ahead.
                lastShowTime = System.Convert.ToInt64(lastReviewTimeStr);
            } catch (Exception e) {
                Debug.LogError(e.ToString());
            }
            // 30 days is 2,592,000,000 ms.
            if (curTime - lastShowTime > 30 * sDayInMillySecond) {
                try {
                    NativeReviewRequest.RequestReview();
                    PlayerPrefs.SetString("last_native_review_time", string.Empty + TimeHelper.getCurTimeInMillySecond());
                } catch (Exception) {
                    return;
                }
            }
        }

    }
}
