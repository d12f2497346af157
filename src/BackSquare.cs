/*
 * An undo button whose click spends a free use through GameHelp.BackSquareNoAd while any remain,
 * and otherwise calls GameHelp.BackSquare. Its clickable state and its two images depend on the
 * remaining free uses and on whether AdManager reports a back reward as loaded.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class BackSquare : MonoBehaviour, IPointerClickHandler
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
            // Free uses are spent first; the other path runs only once canClickNum has reached 0.
            if (canClickNum > 0)
            {
                canClickNum--;
                GameHelp.instance.BackSquareNoAd();
            }
            else
            {
                GameHelp.instance.BackSquare();
            }
        }
    }

    void Start()
    {

    }

    void Update()
    {

    }
    public void ChangCanClick()
    {
        canClick = true;
        imgCan.SetActive(true);
        imgNo.SetActive(false);
    }

    public void ChangCanNotClick()
    {
        // This only ever disables the button, and only when no free uses remain and no reward is
        // loaded; unlike checkClick it never turns the button back on.
        if (canClickNum < 1 && !AdManager.instance.backRewardISLoad())
        {
            canClick = false;
            imgNo.SetActive(true);
            imgCan.SetActive(false);
        }
    }

    public void checkClick()
    {
        if (canClickNum < 1 && !AdManager.instance.backRewardISLoad())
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
        // While "guidanceBack" is 0, or has never been set, Show is ignored and the button keeps
        // its current active state.
        if(PlayerPrefs.GetInt("guidanceBack") == 0)
        {
            return;
        }
        gameObject.SetActive(showFlag);
    }
}
