/*
 * A bomb power-up button that spends a free use directly if it has one; otherwise it asks
 * AdManager for a rewarded ad, with RewardedAd as the success callback and ToastAdE as the failure
 * callback. A reward calls PreSquare.ChangBomb and then tries to disable the button. The button's
 * images follow the free-use count and whether a bomb reward is loaded.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class BombSquareCtr : MonoBehaviour, IPointerClickHandler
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
                // A free use gives the same result as a watched ad, without showing the ad.
                RewardedAd();
            }
            else
            {
                AdManager.instance.ShowBombRewardedAd(RewardedAd, ToastAdE);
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
        PreSquare.instance.ChangBomb();
        // The button stays enabled if free uses remain or another bomb reward is already loaded.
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
        if (canClickNum < 1 && !AdManager.instance.bombRewardISLoad())
        {
            canClick = false;
            imgNo.SetActive(true);
            imgCan.SetActive(false);
        }
    }

    public void checkClick()
    {
        // Disabled only when both the free uses and the loaded reward are missing; any other state
        // enables the button and swaps its images.
        if (canClickNum < 1 && !AdManager.instance.bombRewardISLoad())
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
    public void Show(bool showFlag)
    {
        // While "guidanceBomb" is 0 or unset, calls to Show change nothing.
        if(PlayerPrefs.GetInt("guidanceBomb") == 0)
        {
            return;
        }
        gameObject.SetActive(showFlag);
    }
}
