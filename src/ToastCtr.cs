using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a short message in this object's Text for 2 seconds.
/// </summary>
public class ToastCtr : MonoBehaviour
{
    public static ToastCtr instance;

    private float showTime = 0f;

    void Awake()
    {
        instance = this;
    }

    void Update()
    {
        if (showTime > 0)
        {
            showTime -= Time.deltaTime;
            if (showTime <= 0)
            {
                GetComponent<Text>().text = "";
            }
        }
    }

    public void ToastMsg(string msg)
    {
        GetComponent<Text>().text = msg;
        showTime = 2f;
    }
}
