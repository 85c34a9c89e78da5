/*
 * Shows a fading not-enough-gold message. Awake stores the single instance, sets the text for the
 * current language and makes it fully transparent. ShowText kills the previous fade, moves the
 * text to pos and fades it from white to clear over 1.5 seconds.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

/// <summary>
/// 金币不足提示
/// </summary>
public class CoinInadequate : MonoBehaviour
{
    public static CoinInadequate _instance;
    public Text text;
    public Tween tweener;

    void Awake()
    {
        _instance = this;
        text.text = SellerioKit.IFEnglish ? "NOT ENOUGH GOLD!" : "金币不足！";
        text.color = new Color(1, 1, 1, 0);
    }

    public static void ShowText(Vector2 pos)
    {
        Text text = _instance.text;
        _instance.tweener.Kill();
        text.rectTransform.anchoredPosition = pos;
        text.color = Color.white;
        _instance.tweener = text.DOColor(new Color(1, 1, 1, 0), 1.5f);
    }
}
