/*
 * Asks AdManager to show a banner when the component starts, and provides bannerHiden to hide it
 * again through AdManager.HintBanner.
 */
using UnityEngine;
using UnityEngine.UI;

public class GoogleAdBanner : MonoBehaviour
{
    void Start()
    {
        setup();
    }

    private void setup()
    {

        AdManager.instance.ShowBanner();

    }

    void Update()
    {

    }

    void OnDestroy()
    {

    }

    //for hiden
    public void bannerHiden()
    {
        AdManager.instance.HintBanner();
    }

    private void OnApplicationPause(bool isPaused)
    {
    }
}
