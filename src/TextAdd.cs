using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shown score counts toward the target by 10 per frame; within 10 it snaps. Example: 0 to 25 shows
/// 10, 20, then 25.
/// </summary>
public class TextAdd : MonoBehaviour
{

    private int nowSouce;
    private int toSouce;

    void Start()
    {

        nowSouce = 0;
        toSouce = 0;

    }
    void Update()
    {

        if (Mathf.Abs(toSouce - nowSouce) > 10)
        {
            nowSouce += 10 * (toSouce > nowSouce ? 1 : -1);
            GetComponent<Text>().text = nowSouce.ToString();
        }
        else
        {
            if (toSouce != nowSouce)
            {
                nowSouce = toSouce;
                GetComponent<Text>().text = nowSouce.ToString();
            }
        }
    }

    public void addToText(int souce)
    {
        toSouce = souce;
        // Keys are spelled "socre" and "maxSocre"; readers must use the same spelling or they get
        // 0.
        PlayerPrefs.SetInt("socre", souce);
        int s = PlayerPrefs.GetInt("maxSocre");
        if (souce > s)
        {
            PlayerPrefs.SetInt("maxSocre", souce);
        }
    }
    /// <summary>
    /// Jumps to the score without counting, for restoring a value rather than animating a gain.
    /// </summary>
    public void setText(int score)
    {
        nowSouce = score;
        toSouce = score;
        GetComponent<Text>().text = score.ToString();
        PlayerPrefs.SetInt("socre", score);
    }
}
