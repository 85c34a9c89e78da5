/*
 * Runs the tutorial's on-screen aids: an intro panel that pops in and out, a spotlight that dims
 * the screen and lifts one control above the mask, and pointer cursors whose DOTween animations
 * are restarted or killed by id. Hiding the intro advances TuTorialsController's step. Show(i) and
 * Hide(i) must be called in pairs with the same i, because the control's original parent is kept
 * in one field between the two calls.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class TutorialUIController : MonoBehaviour {
    public Image Intrudoce;
    public Image blackmaskimg;
    public Transform early_parent;

    public RectTransform DefenceTrans;
    public RectTransform SwayTrans;
    public RectTransform SkillTrans;

    public RectTransform StaminaBtn;
    public RectTransform RageBar;

    public RectTransform Curor;
    public RectTransform CurorRight;
    public RectTransform CurorUp;

    public Sprite Intrudoce_cn;

    public Text[] texts;

    //显示遮罩,展开讲解，点击后左滑收回显奥示那个按钮，按钮点击下显示箭头
    public void ShowIntroduce()
    {
        // Clears six labels, so texts needs at least six entries.
        texts[0].text = string.Empty;
        texts[1].text = string.Empty;
        texts[2].text = string.Empty;
        texts[3].text = string.Empty;
        texts[4].text = string.Empty;
        texts[5].text = string.Empty;

        if (!SellerioKit.IFEnglish)
        {
            Intrudoce.sprite = Intrudoce_cn;
        }
        Intrudoce.rectTransform.localScale = Vector3.one * 0.5f;
        // Color.white * 0.5f also halves the alpha, so the panel fades in from half opacity while
        // it grows from half size over 0.5 seconds.
        Intrudoce.color = Color.white * 0.5f;
        Intrudoce.rectTransform.DOScale(Vector3.one, 0.5f);
        Intrudoce.DOColor(Color.white, 0.5f);
    }
    public void Hide()
    {
        Intrudoce.DOColor(Color.white * 0, 0.3f);
        // After the 0.3-second fade and grow, the panel collapses to zero scale and the tutorial
        // index moves on.
        Intrudoce.rectTransform.DOScale(Vector3.one * 1.2f, 0.3f).OnComplete(() =>
        {
            Intrudoce.rectTransform.localScale = Vector3.zero;
            TuTorialsController.AddIndex();
        });
    }

    public void Show(int i)
    {
        RectTransform curtrans = null;
        // i must be 0 to 4: 0 selects defence, 1 sway, 2 skill, 3 the stamina button and 4 the
        // rage bar.
        switch (i)
        {
            case 0://防守状态
                curtrans = DefenceTrans;
                break;
            case 1://摇晃
                curtrans = SwayTrans;
                break;
            case 2://技能
                curtrans = SkillTrans;
                break;
            case 3:
                curtrans = StaminaBtn;
                break;
            case 4:
                curtrans = RageBar;
                break;
        }

        // Saves the original parent for Hide(i); a second Show before Hide overwrites it.
        early_parent = curtrans.parent;

        // SetUpdate(true) lets the dimming run even while Time.timeScale is 0.
        blackmaskimg.DOColor(Color.black * 0.6f, 0.3f).SetUpdate(true);
        curtrans.localScale = Vector3.one;
        // As a child of the mask image, the control is drawn after the mask and so appears above
        // the dim layer; setting parent this way keeps its world position.
        curtrans.parent = blackmaskimg.transform;

        Curor.gameObject.SetActive(true);
        Curor.transform.position = curtrans.transform.position;
    }
    public void Hide(int i)
    {
        Curor.gameObject.SetActive(false);

        RectTransform curtrans = null;
        switch (i)
        {
            case 0://防守状态
                curtrans = DefenceTrans;
                break;
            case 1://摇晃
                curtrans = SwayTrans;
                break;
            case 2://技能
                curtrans = SkillTrans;
                break;
            case 3:
                curtrans = StaminaBtn;
                break;
            case 4:
                curtrans = RageBar;
                break;
        }

        // Hide(i) must use the same i as the matching Show, so the same control goes back under
        // its saved parent.
        curtrans.parent = early_parent;
        blackmaskimg.DOColor(Color.black * 0, 0.3f);
    }

    //显示轻拳教学动画
    public void JabTween()
    {
        Curor.gameObject.SetActive(true);
        // Places the cursor at a fixed anchored offset without starting any tween.
        Curor.anchoredPosition = new Vector2(234, 0);
    }
    public void UpTween()
    {
        CurorUp.gameObject.SetActive(true);
        Curor.gameObject.SetActive(true);
        // Restarts any DOTween tween registered with the id CurorToUp.
        DOTween.Restart("CurorToUp");
    }
    public void HookTween()
    {
        CurorRight.gameObject.SetActive(true);
        Curor.gameObject.SetActive(true);
        Curor.anchoredPosition = new Vector2(234, 0);
        DOTween.Restart("CurorToRight");
    }

    public void StopJabTween()
    {
        Curor.gameObject.SetActive(false);
    }
    public void StopHookTween()
    {
        CurorRight.gameObject.SetActive(false);
        Curor.gameObject.SetActive(false);
        // Kills the tweens with this id as well as hiding both cursors.
        DOTween.Kill("CurorToRight");
    }
    public void StopUpTween()
    {
        CurorUp.gameObject.SetActive(false);
        Curor.gameObject.SetActive(false);
        DOTween.Kill("CurorToUp");
    }
    public void ShowStaminaCuror()
    {
        Curor.gameObject.SetActive(true);
        Curor.transform.position = StaminaBtn.transform.position;
    }
    public void HideStaminaCuror()
    {
        Curor.gameObject.SetActive(false);
    }
}
