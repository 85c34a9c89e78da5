using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
public class DailyRewardMenu : UnityEngine.MonoBehaviour
{
	public string today;
	private string lastday;
	public int[] signindexs;
	public Image[] btnimages;
	public Button[] getrewardbtns;
	public Transform[] ifsign;
	public int todayindex;
	public List<UnityEngine.UI.Image> imagelist;
	public UnityEngine.Sprite back_cn;
	private void Awake()
	{
		this.signindexs = new int[7];
		this.imagelist = new List<Image>();
		this.imagelist.Add(base.GetComponent<Image>());
		this.imagelist.AddRange(base.GetComponentsInChildren<Image>());
		if (!SellerioKit.IFEnglish)
		{
			this.imagelist[0].sprite = this.back_cn;
		}
	}
	public void Show()
	{
		for (int i = 0; i < this.imagelist.Count; i++)
		{
			if (this.imagelist[i].name != "BtnMask")
			{
				this.imagelist[i].color = new Color(1f, 1f, 1f, 1f);
			}
			this.imagelist[i].rectTransform.localScale = Vector3.one;
		}
		base.transform.localScale = Vector3.zero;
		base.transform.DOScale(Vector3.one, 0.3f);
		this.UpdateInfo();
	}
	public void UpdateInfo()
	{
		this.today = DateTime.Now.ToString("yyyy-MM-dd");
		if (PlayerPrefs.GetString("LastSignDay") == null || PlayerPrefs.GetString("LastSignDay") == string.Empty)
		{
			DailyRewardMenu.Init7DayPrefab();
			this.lastday = DailyRewardMenu.GetYesterday();
		}
		else
		{
			this.lastday = PlayerPrefs.GetString("LastSignDay");
		}
		string yesterday = DailyRewardMenu.GetYesterday();
		if (this.lastday != yesterday && this.today != this.lastday)
		{
			DailyRewardMenu.Init7DayPrefab();
		}
		this.todayindex = this.GetThisDayIndex();
		for (int i = 0; i < 7; i++)
		{
			int @int = PlayerPrefs.GetInt("Day" + i);
			if (this.todayindex == i)
			{
				if (this.today == this.lastday)
				{
					this.btnimages[i].color = new Color(1f, 1f, 1f, 1f);
					this.getrewardbtns[i].interactable = false;
					this.ifsign[i].localScale = Vector3.one;
				}
				else
				{
					this.btnimages[i].color = new Color(1f, 1f, 1f, 1f);
					this.getrewardbtns[i].interactable = true;
					this.ifsign[i].localScale = Vector3.zero;
				}
			}
			else
			{
				if (@int == 1)
				{
					this.btnimages[i].color = new Color(1f, 1f, 1f, 1f);
					this.ifsign[i].localScale = Vector3.one;
				}
				else
				{
					this.btnimages[i].color = new Color(1f, 1f, 1f, 0.7f);
					this.ifsign[i].localScale = Vector3.zero;
				}
				this.getrewardbtns[i].interactable = false;
			}
		}
	}
	public void OnGetRewardBtnClick()
	{
		SoundEffectAudioController._instance.Play((int)SoundEffectEnum.UIAudios.Close);
		AddGoldTween.addgoldtween.StartTween(this.btnimages[this.todayindex].rectTransform, MainMenuUIController._instance.mainmenu.GoldTrans);
		PlayerPrefs.SetInt("Day" + this.todayindex, 1);
		PlayerPrefs.SetString("LastSignDay", DateTime.Now.ToString("yyyy-MM-dd"));
		PlayerInfo.playerinfo.GetGold(100 + this.todayindex * 50);
		this.UpdateInfo();
		GameDataReader.SaveRoleInfo();
		MainMenuUIController._instance.mainmenu.Update2Second();
	}
	public static void Init7DayPrefab()
	{
		for (int i = 0; i < 7; i++)
		{
			PlayerPrefs.SetInt("Day" + i, 0);
		}
	}
	public int GetThisDayIndex()
	{
		int result = 0;
		for (int i = 0; i < 7; i++)
		{
			int @int = PlayerPrefs.GetInt("Day" + i);
			this.signindexs[i] = @int;
			if (@int == 0)
			{
				if (this.today == this.lastday)
				{
					if (i == 0)
					{
						result = i;
						return result;
					}
					return i - 1;
				}
				else
				{
					return i;
				}
			}
		}
		if (this.today != this.lastday)
		{
			DailyRewardMenu.Init7DayPrefab();
		}
		return result;
	}
	public static string GetYesterday()
	{
		string text = DateTime.Now.ToString("yyyy-MM-dd");
		string[] array = text.Split(new char[]
		{
			'-'
		});
		int num = int.Parse(array[0]);
		int num2 = int.Parse(array[1]);
		int num3 = int.Parse(array[2]);
		if (num3 == 1)
		{
			if (num2 == 1)
			{
				num--;
				num2 = 12;
				num3 = 31;
			}
			else
			{
				num2--;
				if (num2 == 1 || num2 == 3 || num2 == 5 || num2 == 7 || num2 == 8 || num2 == 10 || num2 == 12)
				{
					num3 = 31;
				}
				else if (num2 == 2)
				{
					if (num % 4 == 0 && num % 100 != 0 || num % 400 == 0)
					{
						num3 = 29;
					}
					else
					{
						num3 = 28;
					}
				}
				else
				{
					num3 = 30;
				}
			}
		}
		else
		{
			num3--;
		}
		string text2;
		if (num2 < 10)
		{
			text2 = "0" + num2;
		}
		else
		{
			text2 = num2.ToString();
		}
		string text3;
		if (num3 < 10)
		{
			text3 = "0" + num3;
		}
		else
		{
			text3 = num3.ToString();
		}
		string result = num + "-" + text2 + "-" + text3;
		return result;
	}
	public static bool TodayIfSigned()
	{
		string text = DateTime.Now.ToString("yyyy-MM-dd");
		string @string = PlayerPrefs.GetString("LastSignDay");
		return text.Equals(@string);
	}
	public void Hide()
	{
		for (int i = 0; i < this.imagelist.Count; i++)
		{
			this.imagelist[i].DOColor(new Color(1f, 1f, 1f, 0f), 0.3f);
		}
		base.transform.DOScale(Vector3.one * 1.1f, 0.3f).OnComplete(delegate
		{
			base.transform.localScale = Vector3.zero;
		});
	}
	public void OnCloseBtnClick()
	{
		SoundEffectAudioController._instance.Play((int)SoundEffectEnum.UIAudios.Close);
	}
}
