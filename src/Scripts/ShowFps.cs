/*
 * Counts frames in Update and, once a second via InvokeRepeating, shows the count as FPS and
 * resets it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowFps : MonoBehaviour
{
    public Text FPSText;
    public int frame;
    public int lowfaptimes;
    public static bool lowfps = false;
    void Start()
    {
        InvokeRepeating("UpdateFps", 0, 1);
    }
    void Update()
    {
        frame++;
    }
    public void UpdateFps()
    {
        FPSText.text = frame.ToString();
        // Five straight seconds at 30 frames or fewer set the static lowfps flag; one faster
        // second clears both the flag and the streak.
        if (frame <= 30)
        {
            lowfaptimes++;
            if (lowfaptimes >= 5 && !lowfps)
            {
                lowfps = true;
            }
        }
        else
        {
            lowfaptimes= 0;
            lowfps = false;
        }
        frame = 0;
    }
}
