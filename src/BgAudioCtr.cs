/*
 * Plays looping background music whose on/off choice persists under "playBgVC" in PlayerPrefs, so
 * Start resumes the music only when the last stored choice was on.
 */
using UnityEngine;
using UnityEngine.UI;

public class BgAudioCtr : MonoBehaviour
{
    public static BgAudioCtr instance;
    public AudioSource bgAS;
    public AudioClip bgClip;

    void Start()
    {
        bgAS = GetComponent<AudioSource>();
        bgAS.clip = bgClip;
        // An unset key reads as 0, so music stays off until playBg is first called.
        if (PlayerPrefs.GetInt("playBgVC") == 1)
        {
            playBg();
        }
    }
    void Awake()
    {
        instance = this;
    }

    void Update()
    {

    }
    public void playBg()
    {
        PlayerPrefs.SetInt("playBgVC", 1);
        bgAS.Play();
    }

    public void stopBg()
    {
        bgAS.Stop();
        PlayerPrefs.SetInt("playBgVC", 0);
    }

    public bool isOpen()
    {
        return PlayerPrefs.GetInt("playBgVC") == 1;
    }
}
