/*
 * Swaps the logo and loading-text images to their Chinese sprites in Awake when
 * SellerioKit.IFEnglish is false; otherwise the images keep their assigned sprites.
 */
using UnityEngine;
using DG.Tweening;

public class LoadSceneUIController : MonoBehaviour {

    
    public UnityEngine.UI.Image Logo;
    public UnityEngine.UI.Image LoadTextImg;

    public Sprite logo_cn;
    public Sprite load_cn;

    void Awake()
    {
        UIAdapt();
    }

    private void UIAdapt()
    {
        if (!SellerioKit.IFEnglish)
        {
            Logo.sprite = logo_cn;
            LoadTextImg.sprite = load_cn;
        }
    }
}
