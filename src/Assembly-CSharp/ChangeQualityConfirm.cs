/*
 * Shows a confirmation popup before changing graphics quality. Show stores the chosen quality,
 * writes the matching English or Chinese message and animates the popup open. The confirm button
 * applies that quality and reloads the loading scene. The close button hides the popup and brings
 * back the settings menu.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
public class ChangeQualityConfirm : MonoBehaviour
{
	public UnityEngine.UI.Image backimage;
	public UnityEngine.UI.Text text;
	public RectTransform mainbox;
	public SelectQuality selectquality;
	public SettingMenu setting;
	public UnityEngine.UI.Image continue_img;
	public Sprite continue_cn;
	/// <summary>
	/// A non-English language swaps the continue button to its Chinese sprite once at startup.
	/// </summary>
	private void Awake()
	{
        // 如果不是英文的话，改变图片
		if (!SellerioKit.IFEnglish)
		{
			this.continue_img.sprite = this.continue_cn;
		}
	}
	public void Show(SelectQuality selectquality_)
	{
		// The stored quality is read later by OnConfirmBtnClick, so Show must run before the
		// confirm button can be clicked.
		this.selectquality = selectquality_;
        // 如果是英文改变文字语言
		if (SellerioKit.IFEnglish)
		{
			switch (this.selectquality)
			{
			case SelectQuality.Low:
				this.text.text = "Game will switch to low quality.";
				break;
			case SelectQuality.Middle:
				this.text.text = "Game will switch to medium quality.";
				break;
			case SelectQuality.High:
				this.text.text = "Game will switch to high quality.";
				break;
			}
		}
		else
		{
			switch (this.selectquality)
			{
			case SelectQuality.Low:
				this.text.text = "将切换到低画质，是否继续？";
				break;
			case SelectQuality.Middle:
				this.text.text = "将切换到中画质，是否继续？";
				break;
			case SelectQuality.High:
				this.text.text = "将切换到高画质，是否继续？";
				break;
			}
		}
		// The backdrop starts fully transparent and the box at half size; both tween over 0.3 s to
		// 0.7 black alpha and full size, giving a fade-and-grow entrance.
		this.backimage.color = new Color(0f, 0f, 0f, 0f);
		this.mainbox.localScale = Vector3.one * 0.5f;
		// The popup is hidden by scaling its root to zero rather than deactivating it, so setting
		// the scale to one here makes it visible again.
		transform.localScale = Vector3.one;
		this.backimage.DOColor(new Color(0f, 0f, 0f, 0.7f), 0.3f);
		this.mainbox.DOScale(Vector3.one, 0.3f);
	}
	public void Hide()
	{
		// The settings menu is reactivated first, then the popup collapses to zero scale without
		// any animation.
		this.setting.gameObject.SetActive(true);
		transform.localScale = Vector3.zero;
	}
	public void OnConfirmBtnClick()
	{
		SoundEffectAudioController._instance.Play((int)SoundEffectEnum.UIAudios.Close);
		switch (this.selectquality)
		{
		case SelectQuality.Low:
			QualitySelect.ChangeToLow();
			break;
		case SelectQuality.Middle:
			QualitySelect.ChangeToMiddle();
			break;
		case SelectQuality.High:
			QualitySelect.ChangeToHigh();
			break;
		}
		// The first-load flag is set before "LoadScene" is loaded, so the loading scene starts
		// fresh with the new quality.
		GameDataReader.firstload = true;
		SceneManager.LoadScene("LoadScene");
	}
	public void OnCloseBtnClick()
	{
		SoundEffectAudioController._instance.Play((int)SoundEffectEnum.UIAudios.Close);
		this.Hide();
	}
}
