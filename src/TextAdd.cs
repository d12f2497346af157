/*
 * Counts a Text's displayed score toward a target by 10 per frame, and stores the current score
 * under "socre" and the best score under "maxSocre" in PlayerPrefs. addToText animates to the new
 * value, while setText jumps to it straight away.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextAdd : MonoBehaviour
{

    private int nowScore;
    private int toScore;

    void Start()
    {

        nowScore = 0;
        toScore = 0;

    }
    void Update()
    {

        // Going from 0 to 35, the text shows 10, 20 and 30, and then snaps to 35 once the gap is
        // 10 or less.
        if (Mathf.Abs(toScore - nowScore) > 10)
        {
            nowScore += 10 * (toScore > nowScore ? 1 : -1);
            GetComponent<Text>().text = nowScore.ToString();
        }
        else
        {
            if (toScore != nowScore)
            {
                nowScore = toScore;
                GetComponent<Text>().text = nowScore.ToString();
            }
        }
    }

    public void addToText(int score)
    {
        toScore = score;
        PlayerPrefs.SetInt("socre", score);
        int s = PlayerPrefs.GetInt("maxSocre");
        // The best score is only ever raised; a lower score leaves "maxSocre" unchanged.
        if (score > s)
        {
            PlayerPrefs.SetInt("maxSocre", score);
        }
    }
    public void setText(int score)
    {
        // Setting both values makes Update treat the score as already reached, so no count-up is
        // shown.
        nowScore = score;
        toScore = score;
        GetComponent<Text>().text = score.ToString();
        PlayerPrefs.SetInt("socre", score);
    }
}
