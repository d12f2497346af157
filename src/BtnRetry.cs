/*
 * A retry button: each click plays the click sound and asks AdManager to show a retry ad, passing
 * ADBack, which starts a new game through GameHelp.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class BtnRetry : MonoBehaviour, IPointerClickHandler
{
    public void OnPointerClick(PointerEventData eventData)
    {
        AudioPlayCtr.instance.playClickVoice();
        AdManager.instance.ShowIRetry(ADBack);
      
    }

    void Start()
    {

    }

    void Update()
    {

    }

    void ADBack()
    {
        GameHelp.instance.NewGame();
    }
}
