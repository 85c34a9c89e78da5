using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class ChooseMenuContent : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
	public RectTransform rect;
	public bool clicking;
	public Vector2 InitPos;
	public Vector2 downpos;
	public Vector2 truepos;
	public float xoffset;
	public int sceneindex;
	public bool canmove = true;
	public List<Toggle> togglelist;
	public Tween tweener;
	private void Awake()
	{
		this.xoffset = 0f;
		this.sceneindex = 0;
		this.rect = GetComponent<RectTransform>();
		this.InitPos = this.rect.anchoredPosition;
	}
	private void Update()
	{
		if (this.clicking && this.canmove)
		{
			this.truepos = Input.mousePosition;
			this.xoffset = this.truepos.x - this.downpos.x;
			Vector2 to = this.InitPos + new Vector2(this.xoffset, 0f);
			this.rect.anchoredPosition = Vector2.Lerp(this.rect.anchoredPosition, to, Time.deltaTime * 10f);
			if (this.rect.anchoredPosition.x > 0f)
			{
				this.rect.anchoredPosition = Vector2.zero;
			}
			if (this.rect.anchoredPosition.x < -700f)
			{
				this.rect.anchoredPosition = new Vector2(-700f, 0f);
			}
		}
	}
	public void OnPointerDown(PointerEventData eventData)
	{
		if (this.canmove)
		{
			this.tweener.Kill(false);
			this.InitPos = this.rect.anchoredPosition;
			this.xoffset = 0f;
			this.clicking = true;
			this.downpos = Input.mousePosition;
		}
	}
	public void OnPointerUp(PointerEventData eventData)
	{
		if (this.canmove)
		{
			this.canmove = false;
			this.clicking = false;
			if (this.xoffset < -30f)
			{
				this.sceneindex++;
			}
			else if (this.xoffset > 30f)
			{
				this.sceneindex--;
			}
			this.sceneindex = Mathf.Clamp(this.sceneindex, 0, 1);
			this.ChangeIndex(this.sceneindex, true);
		}
	}
	public void ChangeIndex(int index, bool fromthis = true)
	{
		this.sceneindex = Mathf.Clamp(index, 0, 1);
		switch (this.sceneindex)
		{
		case 0:
			this.tweener = this.rect.DOAnchorPos(Vector2.zero, 0.2f, false).OnComplete(delegate
			{
				this.canmove = true;
			});
			break;
		case 1:
			this.tweener = this.rect.DOAnchorPos(new Vector2(-666f, 0f), 0.2f, false).OnComplete(delegate
			{
				this.canmove = true;
			});
			break;
		}
		if (fromthis)
		{
			this.togglelist[this.sceneindex].isOn = true;
		}
		ChoseSceneMenu.selectindex = this.sceneindex;
	}
}
public class ChoseSceneMenu : MonoBehaviour
{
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
		this.images = GetComponentsInChildren<Image>();
        // 如果不是英文的话换图片
		if (!SellerioKit.IFEnglish)
		{
			this.images[1].sprite = this.continue_btn_cn;
		}
	}
	public void Hide()
	{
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
