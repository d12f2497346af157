/*
 * Plays sound effects through two audio sources, gated by a sound level stored under "audioPlay"
 * in PlayerPrefs, and exposes the component statically as instance once Awake has run; closeVoice
 * and openVoice set that level to 0 or 2.
 */
using UnityEngine;

public class AudioPlayCtr : MonoBehaviour
{

    public static AudioPlayCtr instance;

    public AudioSource asOne;
    public AudioSource asTwo;

    public AudioClip clickClip;

    void Awake()
    {
        instance = this;
    }
    void Start()
    {

    }

    void Update()
    {

    }

    public void playVoice(int tag, AudioClip clip)
    {
        // A tag plays only when the stored level is at least the tag, so level 2 allows both
        // sources and level 0 blocks both; an unset key reads as 0, so nothing plays until
        // openVoice has been called.
        if (PlayerPrefs.GetInt("audioPlay") < tag)
            return;
        switch (tag)
        {
            case 1: asOne.PlayOneShot(clip);
                break;
            case 2: asTwo.PlayOneShot(clip);
                break;
            default:
                break;
        }
    }

    public void closeVoice()
    {
        PlayerPrefs.SetInt("audioPlay", 0);
    }
    public void  openVoice()
    {
        PlayerPrefs.SetInt("audioPlay", 2);
    }

    public void playClickVoice()
    {
        playVoice(1, clickClip);
    }

    public int audioTag()
    {
        return PlayerPrefs.GetInt("audioPlay");
    }

}
