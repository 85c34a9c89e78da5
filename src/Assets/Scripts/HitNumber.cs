/*
 * Shows a hit count with digit sprites, switching between a one-digit layout and a two-digit
 * layout by scaling the unused group to zero. Awake moves the digits to fit the Chinese label.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class HitNumber : MonoBehaviour {

    public Transform ONE;
    public Transform TWO;

    public Image One_one;
    public Image Two_one;
    public Image Two_two;
    public Sprite[] NumberSprites;

    public Image HitNumberImg;
    public Sprite hitnumber_cn;

    void Awake()
    {
        if (!SellerioKit.IFEnglish)
        {
            HitNumberImg.sprite = hitnumber_cn;
            HitNumberImg.rectTransform.sizeDelta = new Vector2(80.0f,40.5f);

            HitNumberImg.rectTransform.anchoredPosition = new Vector2(-44, 0);
            One_one.rectTransform.anchoredPosition = new Vector2(18.5f, 0);
            Two_one.rectTransform.anchoredPosition = new Vector2(10.8f, 0);
            Two_two.rectTransform.anchoredPosition = new Vector2(48.81997f, 0);
        }
    }
    
    /// <summary>
    /// NumberSprites is indexed by digit value, so it must hold sprites for 0 to 9. The two-digit
    /// path covers 10 to 99: for 27, Two_one gets sprite 2 and Two_two gets sprite 7.
    /// </summary>
    public void UpdateInfo(int number)
    {
        if (number >= 10)
        {
            ONE.localScale = Vector3.zero;
            TWO.localScale = Vector3.one;

            Two_one.sprite = NumberSprites[number / 10];
            Two_two.sprite = NumberSprites[number % 10];
        }
        else
        {
            ONE.localScale = Vector3.one;
            TWO.localScale = Vector3.zero;
            One_one.sprite = NumberSprites[number];
        }
    }
}
