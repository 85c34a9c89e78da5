/*
 * Moves a timing cursor rightward across a bar each frame and wraps it back to the start, so
 * besttime can report whether an attack falls in the timing window. Other scripts reach it through
 * the static _instance.
 */
using UnityEngine;
using DG.Tweening;

public class PlayerAttackBestTime : MonoBehaviour {

	public RectTransform Cursor;
    public RectTransform flicker;

    public static PlayerAttackBestTime _instance;
    private float cursorspeed = 400;
   
    void Awake()
    {
        _instance = this;
    }

	/// <summary>
	/// The cursor moves at 400 units per second, slowed to 200 between x 25 and 68. On reaching x
	/// 223 it jumps to -222, which also sets y to 0.
	/// </summary>
	void Update () {

        if (Cursor.anchoredPosition.x >= 25)
        {
            if (Cursor.anchoredPosition.x <= 68)
            {
                Cursor.anchoredPosition = Cursor.anchoredPosition + new Vector2(1, 0) * Time.deltaTime *(cursorspeed/2);
            }
            else
            {
                Cursor.anchoredPosition = Cursor.anchoredPosition + new Vector2(1, 0) * Time.deltaTime * cursorspeed;
            }
        }
        else
        {
            Cursor.anchoredPosition = Cursor.anchoredPosition + new Vector2(1, 0) * Time.deltaTime * cursorspeed;
        }

        if (Cursor.anchoredPosition.x >= 223)
        {
            Cursor.anchoredPosition = new Vector2(-222, 0);
        }


    }

    /// <summary>
    /// Moves the cursor to x 25, the start of the timing window, and keeps its y.
    /// </summary>
    public void Sway()
    {
        Cursor.anchoredPosition = new Vector2(25, Cursor.anchoredPosition.y);
    }

    /// <summary>
    /// Returns true for x from 25 to 90 inclusive, a wider range than the 25 to 68 slow zone in
    /// Update.
    /// </summary>
    public bool besttime()
    {
        if (Cursor.anchoredPosition.x >= 25)
        {
            if (Cursor.anchoredPosition.x <= 90)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Scales the flicker up over 0.2 s, then shrinks its x scale to 0 over 0.2 s while y and z
    /// stay at 1.
    /// </summary>
    public void Showflicker()
    {
        flicker.DOScale(Vector3.one, 0.2f).OnComplete(() =>
        {
            flicker.DOScale(new Vector3(0, 1, 1), 0.2f);
        });
    }
}
