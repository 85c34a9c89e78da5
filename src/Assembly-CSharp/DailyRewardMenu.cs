/*
 * Runs a seven-day sign-in reward strip stored in PlayerPrefs. Keys "Day0" to "Day6" hold 1 once
 * claimed, and "LastSignDay" holds the last claim as a yyyy-MM-dd string. UpdateInfo compares that
 * string with today and with GetYesterday: a gap of more than one day resets all seven slots.
 * GetThisDayIndex then finds the current slot, and each button's look and clickability are set
 * from it. Claiming marks the slot, stores today's date, grants gold and refreshes the strip.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
public class DailyRewardMenu : MonoBehaviour
{
	public string today;
	private string lastday;
	public int[] signindexs;
	public Image[] btnimages;
	public Button[] getrewardbtns;
	public Transform[] ifsign;
	public int todayindex;
	public List<Image> imagelist;
	public Sprite back_cn;
	private void Awake()
	{
		this.signindexs = new int[7];
		this.imagelist = new List<Image>();
		// Index 0 is this object's own Image, and the Chinese background sprite is set on it.
		this.imagelist.Add(GetComponent<Image>());
		this.imagelist.AddRange(GetComponentsInChildren<Image>());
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
				// BtnMask keeps its current colour, but every image gets its scale reset to one,
				// undoing what Hide did.
				this.imagelist[i].color = new Color(1f, 1f, 1f, 1f);
			}
			this.imagelist[i].rectTransform.localScale = Vector3.one;
		}
		transform.localScale = Vector3.zero;
		transform.DOScale(Vector3.one, 0.3f);
		this.UpdateInfo();
	}
	public void UpdateInfo()
	{
		this.today = DateTime.Now.ToString("yyyy-MM-dd");
		// With no stored sign day, the slots are cleared and yesterday is taken as the last day,
		// so the streak counts as unbroken and slot 0 becomes claimable.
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
		// The streak survives only if the last claim was today or yesterday; any older date clears
		// every slot before the index is worked out.
		if (this.lastday != yesterday && this.today != this.lastday)
		{
			DailyRewardMenu.Init7DayPrefab();
		}
		this.todayindex = this.GetThisDayIndex();
		for (int i = 0; i < 7; i++)
		{
			int signed = PlayerPrefs.GetInt("Day" + i);
			if (this.todayindex == i)
			{
				// The current slot is shown as claimed with its button disabled once today has
				// been signed; otherwise its button is enabled and the mark hidden.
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
				if (signed == 1)
				{
					this.btnimages[i].color = new Color(1f, 1f, 1f, 1f);
					this.ifsign[i].localScale = Vector3.one;
				}
				else
				{
					// Slots that are not current are never clickable; unclaimed ones are dimmed to
					// 0.7 alpha.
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
		// Gold flies from today's button to the main menu gold display, and the slot and date are
		// saved before UpdateInfo runs so the button is disabled right away.
		AddGoldTween.addgoldtween.StartTween(this.btnimages[this.todayindex].rectTransform, MainMenuUIController._instance.mainmenu.GoldTrans);
		PlayerPrefs.SetInt("Day" + this.todayindex, 1);
		PlayerPrefs.SetString("LastSignDay", DateTime.Now.ToString("yyyy-MM-dd"));
		// The reward grows 50 per slot: slot 0 gives 100 and slot 6 gives 100 + 6 × 50 = 400.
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
	/// <summary>
	/// The scan returns the first unclaimed slot. If today is already signed, it returns the slot
	/// before it, which was claimed today: with Day0–Day2 set to 1, it returns 2. Otherwise it
	/// returns that unclaimed slot, 3 here.
	/// </summary>
	public int GetThisDayIndex()
	{
		for (int i = 0; i < 7; i++)
		{
			int signed = PlayerPrefs.GetInt("Day" + i);
			this.signindexs[i] = signed;
			if (signed == 0)
			{
				if (this.today == this.lastday)
				{
					if (i == 0)
					{
						return i;
					}
					return i - 1;
				}
				else
				{
					return i;
				}
			}
		}
		// When all seven slots are 1, it returns 0, clearing the slots first unless today is
		// already signed.
		if (this.today != this.lastday)
		{
			DailyRewardMenu.Init7DayPrefab();
		}
		return 0;
	}
	/// <summary>
	/// Yesterday is built by hand in the same zero-padded yyyy-MM-dd format so it can be compared
	/// as a string. Day 1 of month 3 in a year divisible by 4 but not by 100 gives month 02, day
	/// 29. Day 1 of month 1 goes back to month 12, day 31 of the previous year.
	/// </summary>
	public static string GetYesterday()
	{
		string[] parts = DateTime.Now.ToString("yyyy-MM-dd").Split('-');
		int year = int.Parse(parts[0]);
		int month = int.Parse(parts[1]);
		int day = int.Parse(parts[2]);
		if (day == 1)
		{
			if (month == 1)
			{
				year--;
				month = 12;
				day = 31;
			}
			else
			{
				month--;
				if (month == 1 || month == 3 || month == 5 || month == 7 || month == 8 || month == 10 || month == 12)
				{
					day = 31;
				}
				else if (month == 2)
				{
					if (year % 4 == 0 && year % 100 != 0 || year % 400 == 0)
					{
						day = 29;
					}
					else
					{
						day = 28;
					}
				}
				else
				{
					day = 30;
				}
			}
		}
		else
		{
			day--;
		}
		string monthText;
		if (month < 10)
		{
			monthText = "0" + month;
		}
		else
		{
			monthText = month.ToString();
		}
		string dayText;
		if (day < 10)
		{
			dayText = "0" + day;
		}
		else
		{
			dayText = day.ToString();
		}
		return year + "-" + monthText + "-" + dayText;
	}
	public static bool TodayIfSigned()
	{
		string today = DateTime.Now.ToString("yyyy-MM-dd");
		string lastSignDay = PlayerPrefs.GetString("LastSignDay");
		return today.Equals(lastSignDay);
	}
	public void Hide()
	{
		for (int i = 0; i < this.imagelist.Count; i++)
		{
			this.imagelist[i].DOColor(new Color(1f, 1f, 1f, 0f), 0.3f);
		}
		// The popup grows to 1.1 while its images fade over 0.3 s, then snaps to zero scale.
		transform.DOScale(Vector3.one * 1.1f, 0.3f).OnComplete(delegate
		{
			transform.localScale = Vector3.zero;
		});
	}
	public void OnCloseBtnClick()
	{
		SoundEffectAudioController._instance.Play((int)SoundEffectEnum.UIAudios.Close);
	}
}
