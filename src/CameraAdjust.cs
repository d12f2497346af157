using System;
using UnityEngine;

public class CameraAdjust : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        int curWidth = 720;
        int curHeight = 1560;
        int displayHeight;
        //以720x1560为基础，得到当前的视高
        if (Convert.ToSingle(Screen.height) / Screen.width
            > Convert.ToSingle(curHeight) / curWidth)
        {
            displayHeight = Mathf.RoundToInt(Convert.ToSingle(curWidth) / Screen.width * Screen.height);
        }
        else
        {
            // Screens no taller than the design ratio keep the design height, leaving the view
            // unchanged.
            displayHeight = curHeight;
        }
        //根据设计视高和实际视高算出摄像头需要调整大小
        Camera c = GetComponent<Camera>();
        // Example: 1600/1560 ≈ 1.026, widening the vertical field of view about 2.6% on taller
        // screens.
        float ratio = displayHeight * 1.0f / curHeight;
        c.fieldOfView = c.fieldOfView * ratio;
    }
    // Update is called once per frame
    void Update()
    {
    }
}
