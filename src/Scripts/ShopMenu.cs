/*
 * Runs the shop panel with five tabbed item categories. ShowContent activates one tab's content
 * and swaps the tab button sprites. UpdateInfo tweens the main camera and a light to frame that
 * part of the character and refreshes the tab's items. Hide fades the panel, resets every tab,
 * sends the camera back and refreshes the player's material.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class ShopMenu : MonoBehaviour
{
    /// <summary>
    /// childcontents, btnimages, selectsprites and unselectsprites are indexed by the same tab
    /// number as Contents, so each needs at least as many entries.
    /// </summary>
    public Transform[] Contents;
    public RectTransform[] childcontents;
    public ItemUI[] hairitemuis;
    public ItemUI[] tattooitemuis;
    public ItemUI[] gloveitemuis;
    public ItemUI[] shortsitemuis;
    public ItemUI[] shoeitemuis;


    public Image[] btnimages;
    public Sprite[] selectsprites;
    public Sprite[] unselectsprites;

    public Light light_;
    public Image[] images;
    public Text[] texts;

    public Sprite[] selectsprites_cn;
    public Sprite[] unselectsprites_cn;

    void Awake()
    {
        // These are captured once in Awake; images added later are not recoloured by Show or Hide.
        images = GetComponentsInChildren<Image>();
        texts = GetComponentsInChildren<Text>();
        UIAdapt();
    }
    void Update()
    {
    }

    /// <summary>
    /// i is the tab to open and defaults to 0. Colours are set instantly rather than tweened, which
    /// undoes Hide's fade.
    /// </summary>
    public void Show(int i = 0)
    {
        for (int k = 0; k < images.Length; k++)
        {
            if (!images[k].name.Equals("BtnMask"))
            {
                images[k].color = Color.white;
            }
        }

        for (int k = 0; k < texts.Length; k++)
        {
            texts[k].color = Color.white;
        }

        transform.DOScale(Vector3.one, 0.3f);
        ShowContent(i);
    }

    public void ShowContent(int index)
    {
        for (int i = 0; i < Contents.Length; i++)
        {

            if (i == index)
            {
                Contents[i].gameObject.SetActive(true);
                // The opened tab's scroll content returns to y = 0; Hide leaves it at y = -10.
                childcontents[i].anchoredPosition = Vector2.zero;
                btnimages[i].sprite = selectsprites[i];
            }
            else
            {
                Contents[i].gameObject.SetActive(false);
                btnimages[i].sprite = unselectsprites[i];
            }
        }

        UpdateInfo(index);
    }

    public void UpdateInfo(int index)
    {
        ItemUI[] itemuis;

        // Tabs 0–2 dim the light to 0 and tabs 3 and up raise it to 1. Tabs 1 and 2 share one
        // camera pose. Any index above 3 falls through to the shoe items.
        switch (index)
        {
            case 0:
                light_.DOIntensity(0f, 0.5f);
                itemuis = hairitemuis;
                Camera.main.transform.DOLocalMove(new Vector3(-2.118f, 6.866f, 2.866f), 0.8f);
                Camera.main.transform.DOLocalRotate(new Vector3(13.442f, -204.57f, 0), 0.8f);
                break;
            case 1:
                light_.DOIntensity(0f, 0.5f);

                itemuis = tattooitemuis;
                Camera.main.transform.DOLocalMove(new Vector3(1.135f, 5.979f, 5.35f), 0.8f);
                Camera.main.transform.DOLocalRotate(new Vector3(2.098f, -145.458f, 0), 0.8f);
                break;
            case 2:
                light_.DOIntensity(0f, 0.5f);

                itemuis = gloveitemuis;
                Camera.main.transform.DOLocalMove(new Vector3(1.135f, 5.979f, 5.35f), 0.8f);
                Camera.main.transform.DOLocalRotate(new Vector3(2.098f, -145.458f, 0), 0.8f);
                break;
            case 3:
                light_.DOIntensity(1f, 0.5f);
                itemuis = shortsitemuis;
                Camera.main.transform.DOLocalMove(new Vector3(0.925f, 4.269f, 5.24f), 0.8f);
                Camera.main.transform.DOLocalRotate(new Vector3(15.255f, -151.174f, 0), 0.8f);
                break;
            default:
                light_.DOIntensity(1f, 0.5f);
                Camera.main.transform.DOLocalMove(new Vector3(-0.557f, 3.684f, 4.003f), 0.8f);
                Camera.main.transform.DOLocalRotate(new Vector3(39.569f, -163.145f, 0), 0.8f);
                itemuis = shoeitemuis;
                break;
        }
        for (int i = 0; i < itemuis.Length; i++)
        {
            itemuis[i].UpdateInfo();
        }
    }

    public void Hide()
    {
        for (int k = 0; k < images.Length; k++)
        {
            if (!images[k].name.Equals("BtnMask"))
            {
                images[k].DOColor(new Color(1, 1, 1, 0),0.3f);
            }
        }

        for (int k = 0; k < texts.Length; k++)
        {
            texts[k].DOColor(new Color(1, 1, 1, 0), 0.3f);
        }
        // The panel scales to 1.1 while fading, then snaps to zero scale when the tween completes.
        transform.DOScale(Vector3.one*1.1f, 0.3f).OnComplete(() =>
        {
            transform.localScale = Vector3.zero;
        });

        for (int i = 0; i < Contents.Length; i++)
        {
            childcontents[i].anchoredPosition = new Vector2(0, -10);
            Contents[i].gameObject.SetActive(false);
        }
        light_.DOIntensity(0f, 0.5f);
        Camera.main.transform.DOLocalMove(new Vector3(-0.1761304f, 6.255557f, 5.865289f),0.8f);
        Camera.main.transform.DOLocalRotate(new Vector3(10.051f, -159.315f, 0), 0.8f);

        // The player's material is refreshed on every close.
        UpdateRoleTexture._instance.UpdatePlayerMaterial();
    }

    public void UIAdapt()
    {

        // On screens where Ratio is 2 or more, the panel moves to a fixed position; the language
        // check below runs either way.
        if (SellerioKit.Ratio >= 2f)
        {
            transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(-371.75f, -37f);
        }
        if (SellerioKit.IFEnglish)
        {
            return;
        }

        // For non-English, the Chinese sprites overwrite selectsprites and unselectsprites in
        // place, so later ShowContent calls use them too. The loop length comes from
        // selectsprites, so the _cn arrays need at least as many entries.
        for (int i = 0; i < selectsprites.Length; i++)
        {
            btnimages[i].sprite = unselectsprites_cn[i];
            selectsprites[i] = selectsprites_cn[i];
            unselectsprites[i] = unselectsprites_cn[i];
        }
    }


    public void OnCloseBtnClick()
    {
        SoundEffectAudioController._instance.Play((int)SoundEffectEnum.UIAudios.Close);
    }
}
