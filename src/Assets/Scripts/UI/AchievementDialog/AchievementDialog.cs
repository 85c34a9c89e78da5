/*
 * Shows an achievement banner. Show picks the English or Chinese name by system language, then a
 * chained tween holds for 2 seconds, slides in to (-188, -104), holds for 3 seconds, slides out to
 * (200, -104) and hides by scaling to zero.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 成就达成提示框
/// </summary>

public class AchievementDialog : MonoBehaviour
{
    public static AchievementDialog _instance;
    public RectTransform thisrect;
    public Text aname;
    void Awake()
    {
        _instance = this;
    }
    public void Show(AchievementClass achievement)
    {
        if (SellerioKit.IFEnglish)
        {
            aname.text = achievement.ename;
        }
        else
        {
            aname.text = achievement.name;
        }
        // Scaling to one acts as a timed wait when the banner is already that size, and grows it
        // from zero otherwise.
        thisrect.DOScale(Vector3.one, 2f).OnComplete(() => {

            thisrect.DOAnchorPos(new Vector2(-188, -104), 0.3f).OnComplete(() => {

                thisrect.DOScale(Vector3.one, 3f).OnComplete(() => {

                    thisrect.DOAnchorPos(new Vector2(200, -104), 0.5f).OnComplete(() => {

                        thisrect.localScale = Vector3.zero;
                    });
                });
            });
        });
    }
}
