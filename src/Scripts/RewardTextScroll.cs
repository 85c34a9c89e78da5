/*
 * Drives one reel of a slot-style gold reward. StartScroll arms the reel only when it is stopped
 * and GameTimer allows a reward. FixedUpdate moves three number strips down, recycles any strip
 * that passes -560 with a new random value, and reports the chosen strip's number to TimeReward
 * once the reel eases into place.
 */
using UnityEngine;
using DG.Tweening;
public class RewardTextScroll : MonoBehaviour
{
    public RectTransform[] golduis;
    public BitmapNumber[] bitmapnumbers;
    private float speed;
    public int index;
    public bool stop = true;
    public bool addspeed = false;
    public TimeReward timereward;
    void Start()
    {

    }

    public void StartScroll()
    {

        if (stop && GameTimer.cangetreward)
        {
            stop = false;
            speed = 200;
            addspeed = true;
            // The Random.Range int upper bound is exclusive, so this picks strip 0, 1 or 2 as the
            // one that must land.
            index = Random.Range(0, 3);
        }
    }

    private void FixedUpdate()
    {
        if (stop || speed == 0)
        {
            return;
        }
        for (int i = 0; i < 3; i++)
        {
            golduis[i].anchoredPosition += new Vector2(0, -1) * Time.deltaTime * speed;
            if (golduis[i].anchoredPosition.y <= -560)
            {
                // A wrapped strip is placed 160 above another strip (0 above 1, 1 above 2, 2 above
                // 0), which keeps the three stacked at 160 spacing.
                int k = 0;
                if (i == 2)
                {
                    k = 0;
                }
                else if (i == 1)
                {
                    k = 2;
                }
                else
                {
                    k = 1;
                }
                golduis[i].anchoredPosition = new Vector2(golduis[i].anchoredPosition.x, golduis[k].anchoredPosition.y + 160);
                bitmapnumbers[i].UpdateInfo(Random.Range(20, 80));
            }
        }

        if (addspeed)
        {
            speed += Time.deltaTime * 500;
        }
        else
        {
            speed -= Time.deltaTime * 250;
        }


        if (speed >= 1300)
        {
            addspeed = false;

        }

        // After the 1300 peak, speed is clamped to 100–1000 and decays by 250 per second. Once it
        // is at or below 200, the reel stops when the chosen strip is within 1 unit of y = -240.
        if (!addspeed)
        {
            speed = Mathf.Clamp(speed, 100, 1000);
            if (speed <= 200)
            {
                if (Mathf.Abs(golduis[index].anchoredPosition.y + 240) <= 1)
                {
                    timereward.OnScrollExit(bitmapnumbers[index].number);
                    speed = 0;
                }
            }
        }
    }
}
