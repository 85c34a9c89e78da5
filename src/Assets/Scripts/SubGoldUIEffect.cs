/*
 * Floats a "-gold" text upward by 80 units while fading it out over one second, then marks itself
 * free again. Awake records the text's starting colour and position so that every ReStart resets
 * to them. active stays false while a float is running.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

/// <summary>
/// 体育馆扣除金币的飘字效果，active为可用
/// </summary>
public class SubGoldUIEffect : MonoBehaviour
{
    public Text text;
    public bool active = true;
    private Color defaultcolor;
    private Vector2 startpos;

    void Awake()
    {
        defaultcolor = text.color;
        startpos = text.rectTransform.anchoredPosition;
    }

    public void ReStart(int goldvalue)
    {
        // active is cleared at once and is set back only in the fade's OnComplete callback.
        active = false;
        text.text = "-" + goldvalue;
        text.color = defaultcolor;
        text.rectTransform.anchoredPosition = startpos;
        text.rectTransform.DOAnchorPos(startpos + new Vector2(0, 80), 1f);
        text.DOColor(new Color(defaultcolor.r, defaultcolor.g, defaultcolor.b, 0), 1f).OnComplete(() =>
        {
            active = true;
        });
    }
}
