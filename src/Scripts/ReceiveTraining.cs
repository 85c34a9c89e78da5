/*
 * Shows a floating "+1" stat popup after a training reward is collected: Awake caches the text's
 * starting colour and switches to non-English labels when English is off, Show resets the popup
 * and starts a three-second fade, and Update drifts it upward while showing is true.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ReceiveTraining : MonoBehaviour
{
    public Text text;
    public Color defaultcolor;
    public bool showing;
    Tween fadetween;

    public string health_str = "HEALTH +1";
    public string stamina_str = "STAMINA +1";
    public string strength_str = "STRENGTH +1";

    void Awake()
    {
        defaultcolor = text.color;
        if (!SellerioKit.IFEnglish)
        {
            health_str = "体力 +1";
            stamina_str = "耐力 +1";
            strength_str = "力量 +1";
        }
    }
    public void Show(TrainingType type)
    {
        switch (type)
        {
            case TrainingType.Strength:text.text = strength_str;break;
            case TrainingType.Stamina:text.text = stamina_str;break;
            case TrainingType.Health:text.text = health_str;break;
        }

        // Restoring the cached colour, scale and position on each call lets a new popup replace
        // one that is still fading.
        text.color = defaultcolor;
        transform.localScale = Vector3.one;
        text.rectTransform.anchoredPosition = new Vector2(140.4f,19.15f);
        showing = true;
        // Killing the old tween stops its OnComplete from hiding this newer popup early.
        fadetween.Kill();
        fadetween = text.DOColor(new Color(1f,1f,1f,0f),3f).OnComplete(() =>
            {
                transform.localScale = Vector3.zero;
                showing = false;
            });
    }
    void Update()
    {
        if (showing)
        {
            this.transform.Translate(Vector3.up * Time.deltaTime * 10);
        }
    }
}
