/*
 * Lets the player pull a lever to claim the timed reward. While the lever is pressed, Update makes
 * the rod follow the pointer's height within a clamped range and stretches the shaft to match. On
 * release the rod springs back. If it was let go below zero, it either starts every reward scroll
 * and resets the timer or, when no reward is ready, replays the shake tween.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class PullRod : MonoBehaviour ,IPointerDownHandler,IPointerUpHandler
{
    public RectTransform pullrod;
    public Transform Father,root;
    public RectTransform ganzi,timerrect;
    public List<RewardTextScroll> rewardscrolllist = new List<RewardTextScroll>();

    public bool drag = false;

    public void OnPointerDown(PointerEventData eventData)
    {
        // Moves under root while dragging and back under Father on release.
        transform.parent = root;
        drag = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        transform.parent = Father;
        pullrod.DOAnchorPos(new Vector2(0, 72), 0.1f);
        ganzi.DOScale(Vector3.one, 0.1f);
        drag = false;
        // Acts only if the rod was released below zero; a short pull that stays above it does
        // nothing.
        if (pullrod.anchoredPosition.y < 0)
        {
            if (GameTimer.cangetreward)
            {
                MainMenuUIController._instance.timerewardmenu.OnStartScroll();
                for (int i = 0; i < rewardscrolllist.Count; i++)
                {
                    rewardscrolllist[i].StartScroll();
                }
                GameTimer.ReSetTime();
                SoundEffectAudioController._instance.Play(1);
            }
            else
            {
                // With no reward ready, tweens with the id TimerRewardShake restart, including
                // their delay.
                DOTween.Restart("TimerRewardShake", true);
            }
        }
    }

    public void Update()
    {
        if (drag)
        {
            // x is pinned at 551.125 and y is clamped to the range -80 to 89.
            pullrod.anchoredPosition = ToolKits.ScreenPosToUIPos(Input.mousePosition);
            pullrod.anchoredPosition = new Vector2(551.125f,pullrod.anchoredPosition.y);
            if (pullrod.anchoredPosition.y <= -80f)
            {
                pullrod.anchoredPosition = new Vector2(551.125f,-80f);
            }

            if (pullrod.anchoredPosition.y >= 89f)
            {
                pullrod.anchoredPosition = new Vector2(551.125f, 89);
            }

            // The shaft's y scale is the height as a fraction of its limit on that side: y 44.5
            // gives 0.5, and y -40 gives -0.5, which flips the shaft downward.
            ganzi.localScale = new Vector3(1, pullrod.anchoredPosition.y > 0f?pullrod.anchoredPosition.y / 89f:pullrod.anchoredPosition.y/80f, 1);
        }
    }


}
