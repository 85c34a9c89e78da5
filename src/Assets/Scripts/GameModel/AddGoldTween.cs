/*
 * Plays a coin burst: StartTween snaps each coin in GoldsRect to a start point, fans them out,
 * flies each to a target and shrinks it, while the target pulses larger and back. canstart blocks
 * a new run until 1.2 seconds after the current one began.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class AddGoldTween : MonoBehaviour
{
    public static AddGoldTween addgoldtween;
    public List<RectTransform> GoldsRect;
    public bool canstart = true;
    private void Awake()
    {
        addgoldtween = this;
    }
    /// <summary>
    /// 开始
    /// </summary>
    public void StartTween(RectTransform InitTrans, RectTransform TargetTrans)
    {
        if (canstart)
        {
            canstart = false;
            for (int i = 0; i < GoldsRect.Count; i++)
            {
                GoldsRect[i].localScale = Vector3.one;
                GoldsRect[i].position = InitTrans.position;
                // Spread is (i - 5) * 20: coin 0 moves 100 left, coin 5 stays put, coin 8 moves 60
                // right.
                GoldsRect[i].DOAnchorPos(new Vector2(GoldsRect[i].anchoredPosition.x + (i - 5) * 20, GoldsRect[i].anchoredPosition.y), 0.2f, false);
            }
            this.Delay(0.2f,()=> {
                TargetTrans.DOScale(Vector3.one * 1.2f, 0.4f);
                for (int i = 0; i < GoldsRect.Count; i++)
                {
                    RectTransform rect = GoldsRect[i];
                    // Reparenting puts the coin's anchoredPosition in the same space as
                    // TargetTrans.anchoredPosition.
                    GoldsRect[i].parent = TargetTrans.parent;
                    GoldsRect[i].DOAnchorPos(TargetTrans.anchoredPosition, Random.Range(0.5f, 1f), false).OnComplete(() => {

                        rect.parent = transform;
                        rect.DOScale(Vector3.zero, 0.5f);
                    });
                }
            });
            

            // The slowest coin arrives at 0.2 + 1 = 1.2 seconds, so that is when the target
            // shrinks back and a new run is allowed.
            this.Delay(1.2f, () => {
                TargetTrans.DOScale(Vector3.one, 0.5f);
                canstart = true;
            });
           
        }

    }
}
