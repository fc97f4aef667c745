/*
 * Checks the parent gate, which opens its URL only when the product of two shown numbers is picked
 * from four answers. It also checks the rate dialog's show interval and rated flag kept in
 * PlayerPrefs, and the 30-day limit on native review requests.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DialogTests : SceneTest
{
    [Fact]
    public void ParentGateOpensTheUrlOnlyForTheRightAnswer()
    {
        var popup = add<ParentGatePopup>("Popup");
        popup.mNum1 = add<Text>("Num1", popup);
        popup.mNum2 = add<Text>("Num2", popup);
        var answers = new ParentGatePopupBtn[4];
        var options = new Text[4];
        for (int i = 0; i < 4; i++)
        {
            answers[i] = add<ParentGatePopupBtn>("Answer" + i, popup);
            options[i] = add<Text>("Text", answers[i]);
        }
        popup.mNum3 = options[0];
        popup.mNum4 = options[1];
        popup.mNum5 = options[2];
        popup.mNum6 = options[3];
        var gate = add<ParentGateButton>("Gate");
        gate.url = "https://parents.example/";
        play();
        // Opens the gate, expects the popup at scale 1, and returns a button whose text equals the
        // product, or differs from it when right is false; for numbers 3 and 4, the right button
        // reads 12.
        Func<bool, ParentGatePopupBtn> answer = right =>
        {
            gate.OnButtonClick();
            Assert.Equal(1, popup.transform.localScale.x);
            string product = int.Parse(popup.mNum1.text) * int.Parse(popup.mNum2.text) + "";
            return Array.Find(answers, a => (a.GetComponentInChildren<Text>().text == product) == right);
        };
        answer(false).OnBtnClick();
        // A wrong pick closes the popup without opening the URL.
        Assert.Equal(0, popup.transform.localScale.x);
        Assert.DoesNotContain("OpenURL", printed);
        answer(true).OnBtnClick();
        Assert.Equal(0, popup.transform.localScale.x);
        Assert.Contains("OpenURL https://parents.example/", printed);
        answer(true).OnCloseBtnClick();
        Assert.Equal(0, popup.transform.localScale.x);
    }

    RateEngine rate(bool showAgainAfterReview = false)
    {
        // Host.Reset gives a fresh scene, but the in-memory PlayerPrefs keep the last show time
        // and rated flag, so each call sees what earlier calls stored.
        Host.Reset();
        var engine = add<RateEngine>("Rate");
        engine.rateDlg = new GameObject("RateDlg");
        engine.rateDlg.SetActive(false);
        engine.okBtn = add<Button>("Ok", engine);
        engine.noBtn = add<Button>("No", engine);
        engine.googleUrl = "market://rate";
        engine.showAgainAfterReview = showAgainAfterReview;
        play();
        return engine;
    }

    [Fact]
    public void RateDialogShowsOncePerIntervalAndNotOnceRated()
    {
        var engine = rate();
        Assert.True(engine.rateDlg.activeSelf);
        Assert.NotEqual("", PlayerPrefs.GetString("last_show_time"));
        engine.noBtn.gameObject.SendMessage("Press");
        Assert.False(engine.rateDlg.activeSelf);
        Assert.False(rate().rateDlg.activeSelf);

        // A stored time of 0 lies far in the past, so the interval is expected to have passed.
        PlayerPrefs.SetString("last_show_time", "0");
        engine = rate();
        engine.okBtn.gameObject.SendMessage("Press");
        Assert.Contains("OpenURL market://rate", printed);
        Assert.Equal(1, PlayerPrefs.GetInt("is_rated"));
        Assert.False(engine.rateDlg.activeSelf);

        PlayerPrefs.SetString("last_show_time", "0");
        // Once the app is rated, the dialog stays hidden unless showAgainAfterReview is set.
        Assert.False(rate().rateDlg.activeSelf);
        Assert.True(rate(true).rateDlg.activeSelf);
    }

    [Fact]
    public void NativeReviewIsAskedAtMostOnceIn30Days()
    {
        const string key = "last_native_review_time";
        // One day is 24 * 60 * 60 * 1000 = 86,400,000 ms. A request stamps the key with its own
        // time, so a stamp 29 days back must stay unchanged and one 31 days back must be replaced.
        long day = 24L * 60 * 60 * 1000, now = TimeHelper.getCurTimeInMillySecond();
        RateEngine.RequestNativeReview();
        Assert.True(long.Parse(PlayerPrefs.GetString(key)) >= now);
        PlayerPrefs.SetString(key, now - 29 * day + "");
        RateEngine.RequestNativeReview();
        Assert.Equal(now - 29 * day + "", PlayerPrefs.GetString(key));
        PlayerPrefs.SetString(key, now - 31 * day + "");
        RateEngine.RequestNativeReview();
        Assert.True(long.Parse(PlayerPrefs.GetString(key)) >= now);
    }
}
