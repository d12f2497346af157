/*
 * An empty click handler that takes pointer clicks on this object, so they go no further up the
 * hierarchy.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public class NoClickCtr : MonoBehaviour, IPointerClickHandler
{
    public void OnPointerClick(PointerEventData eventData)
    {
    }

    void Start()
    {

    }
    void Update()
    {

    }
}
