/*
 * Runs the scene-choice popup. Prev and next buttons step a shared static index that wraps between
 * the two entries 0 and 1, switch the matching toggle on and pass the index to the content view.
 * The choose button opens the fight-ready menu in quick-play mode and hides this popup. Show and
 * Hide fade and scale the popup, and the showing flag lets Escape close it through the main menu
 * controller.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
public class ChoseSceneMenu : MonoBehaviour
{
	/// <summary>
	/// This is static and reset to 0 in Awake, so every new instance starts at the first entry.
	/// </summary>
	public static int selectindex = 0;
	public Toggle[] toggles;
	public RectTransform Content;
	public FightReadyMenu fightreadymenu;
	public ChooseMenuContent choosemenucontent;
	public Image[] images;
	public Sprite continue_btn_cn;
	public bool showing;
	private void Awake()
	{
		ChoseSceneMenu.selectindex = 0;
		// The list includes every Image under the popup, and index 1 must be the continue button
		// because it gets the Chinese sprite.
		this.images = GetComponentsInChildren<Image>();
        // 如果不是英文的话换图片
		if (!SellerioKit.IFEnglish)
		{
			this.images[1].sprite = this.continue_btn_cn;
		}
	}
	public void Hide()
	{
		// Hide fades every image to alpha 0 and grows the popup to 1.1 before collapsing it to
		// zero, so Show has to restore the colours.
		for (int i = 0; i < this.images.Length; i++)
		{
			this.images[i].DOColor(new Color(1f, 1f, 1f, 0f), 0.3f);
		}
		transform.DOScale(Vector3.one * 1.1f, 0.3f).OnComplete(delegate
		{
			transform.localScale = Vector3.zero;
		});
		this.showing = false;
	}
	public void Show()
	{
		this.showing = true;
		for (int i = 0; i < this.images.Length; i++)
		{
			// The image named "BtnMask" is left out when colours are restored, so it stays as Hide
			// left it.
			if (!this.images[i].name.Equals("BtnMask"))
			{
				this.images[i].color = Color.white;
			}
		}
        // 根据屏幕的高宽比设置弹窗的大小
		if (SellerioKit.Ratio >= 2.04)
		{
			transform.DOScale(Vector3.one * 0.9f, 0.3f);
		}
		else
		{
			transform.DOScale(Vector3.one, 0.3f);
		}
	}
	public void OnToggleClick(int index)
	{
		SoundEffectAudioController._instance.Play((int)SoundEffectEnum.UIAudios.Close);
		this.choosemenucontent.ChangeIndex(index, false);
	}
	public void OnPrevBtnClick()
	{
		SoundEffectAudioController._instance.Play((int)SoundEffectEnum.UIAudios.Close);
		ChoseSceneMenu.selectindex--;
		// The index wraps backwards from 0 to 1, and in OnNextBtnClick forwards from 1 to 0.
		// Adding an entry means changing both limits together with the toggles array.
		if (ChoseSceneMenu.selectindex == -1)
		{
			ChoseSceneMenu.selectindex = 1;
		}
		this.toggles[ChoseSceneMenu.selectindex].isOn = true;
		this.OnToggleClick(ChoseSceneMenu.selectindex);
	}
	public void OnNextBtnClick()
	{
		SoundEffectAudioController._instance.Play((int)SoundEffectEnum.UIAudios.Close);
		ChoseSceneMenu.selectindex++;
		if (ChoseSceneMenu.selectindex == 2)
		{
			ChoseSceneMenu.selectindex = 0;
		}
		this.toggles[ChoseSceneMenu.selectindex].isOn = true;
		this.OnToggleClick(ChoseSceneMenu.selectindex);
	}
	public void OnChooseBtnClick()
	{
		SoundEffectAudioController._instance.Play((int)SoundEffectEnum.UIAudios.Close);
		this.fightreadymenu.Show(FightReadyMenuFrom.QuickPlay);
		this.Hide();
	}
	public void OnCloseBtnClick()
	{
		SoundEffectAudioController._instance.Play((int)SoundEffectEnum.UIAudios.Close);
	}
	private void LateUpdate()
	{
        // 按Esc关闭窗口
		if (this.showing && Input.GetKeyDown(KeyCode.Escape))
		{
			MainMenuUIController._instance.HideChoosceneMenu();
		}
	}
}
