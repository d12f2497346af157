/*
 * A refresh button that spends a free use directly while it has one, and otherwise requests a
 * rewarded ad with RewardedAd and ToastAdE as the success and failure callbacks. A reward replays
 * the pending squares through PreSquare, hides the undo button through GameHelp and then tries to
 * disable this button. Whether the button is enabled depends on the free uses and on whether
 * AdManager reports a refresh reward as loaded.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class ReplaySquare : MonoBehaviour, IPointerClickHandler
{
    public int canClickNum;
    public bool canClick;
    public GameObject imgCan;
    public GameObject imgNo;
    public void OnPointerClick(PointerEventData eventData)
    {
        if (canClick)
        {
            AudioPlayCtr.instance.playClickVoice();
            if (canClickNum > 0)
            {
                canClickNum--;
                RewardedAd();
            }
            else
            {
                AdManager.instance.ShowRewardedAd(RewardedAd, ToastAdE);
            }
        }
    }

    void Start()
    {

    }

    void Update()
    {

    }

    void RewardedAd()
    {
        PreSquare.instance.replaySquare();
        // After the squares are replayed, the undo button is hidden through
        // GameHelp.SetBackSquare(false).
        GameHelp.instance.SetBackSquare(false);
        ChangCanNotClick();
    }

    void ToastAdE()
    {
        ToastCtr.instance.ToastMsg("ad is not yet");
    }

    public void ChangCanClick()
    {
        canClick = true;
        imgCan.SetActive(true);
        imgNo.SetActive(false);
    }

    public void ChangCanNotClick()
    {
        // This only disables the button, and only when no free uses remain and no refresh reward
        // is loaded; checkClick is the method that can enable it again.
        if (canClickNum < 1 && !AdManager.instance.refreshRewardISLoad())
        {
            canClick = false;
            imgNo.SetActive(true);
            imgCan.SetActive(false);
        }
    }

    public void checkClick()
    {
        if (canClickNum < 1 && !AdManager.instance.refreshRewardISLoad())
        {
            canClick = false;
            imgNo.SetActive(true);
            imgCan.SetActive(false);
        }
        else
        {
            canClick = true;
            imgCan.SetActive(true);
            imgNo.SetActive(false);
        }
    }
    public void AddClickNum()
    {
        canClickNum++;
    }
}
