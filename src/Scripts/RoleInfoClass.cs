/*
 * Holds a fighter's profile: stats, currencies, equipment lists, achievements, skills, consumable
 * counts and career tallies. Effective stats combine base and bonus values with clamping, and the
 * equipment lists are searched for each slot's equipped item. Gold changes feed achievement
 * progress and notify listeners through the static UpdateGold action.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RoleInfoClass
{
	public RoleInfoClass()
	{
		// All lists are created here, so the loops below can run over them without null checks.
		this.skilllist = new List<SkillClass>();
		this.hairlist = new List<RoleItemClass>();
		this.tattoolist = new List<RoleItemClass>();
		this.glovelist = new List<RoleItemClass>();
		this.shortslist = new List<RoleItemClass>();
		this.shoelist = new List<RoleItemClass>();
		this.achievementlist = new List<AchievementClass>();
	}

	public int Strength
	{
		get
		{
			// Base plus bonus, clamped to 0..200; for example, 150 + 80 gives 200.
			return Mathf.Clamp(this.basestrength + this.otherstrength, 0, 200);
		}
	}

	public int Stamina
	{
		get
		{
			return Mathf.Clamp(this.basestamina + this.otherstamina, 0, 200);
		}
	}

	public int Health
	{
		get
		{
			return Mathf.Clamp(this.basehealth + this.otherhealth, 0, 200);
		}
	}

	public int[] GetEquipItemsId()
	{
		// Slots are fixed in the order hair, tattoo, glove, shorts, shoe; the first equipped item
		// in each list wins, and a slot with nothing equipped stays 0.
		int[] ids = new int[5];
		foreach (RoleItemClass hair in this.hairlist)
		{
			if (hair.equiped)
			{
				ids[0] = hair.item.id;
				break;
			}
		}
		foreach (RoleItemClass tattoo in this.tattoolist)
		{
			if (tattoo.equiped)
			{
				ids[1] = tattoo.item.id;
				break;
			}
		}
		foreach (RoleItemClass glove in this.glovelist)
		{
			if (glove.equiped)
			{
				ids[2] = glove.item.id;
				break;
			}
		}
		foreach (RoleItemClass shorts in this.shortslist)
		{
			if (shorts.equiped)
			{
				ids[3] = shorts.item.id;
				break;
			}
		}
		foreach (RoleItemClass shoe in this.shoelist)
		{
			if (shoe.equiped)
			{
				ids[4] = shoe.item.id;
				break;
			}
		}
		return ids;
	}

	public void EquipItem(RoleItemClass ritem)
	{
		List<RoleItemClass> list = new List<RoleItemClass>();
		list.AddRange(this.hairlist);
		list.AddRange(this.tattoolist);
		list.AddRange(this.glovelist);
		list.AddRange(this.shortslist);
		list.AddRange(this.shoelist);
		// ritem becomes equipped only when an already equipped item of the same type is found, and
		// that item is unequipped; if none is equipped, nothing changes.
		for (int i = 0; i < list.Count; i++)
		{
			RoleItemClass roleItemClass = list[i];
			if (roleItemClass.equiped && roleItemClass.item.type == ritem.item.type)
			{
				roleItemClass.equiped = false;
				ritem.equiped = true;
				break;
			}
		}
	}

	public void GetAchivementProgress(int achievementid, int count)
	{
		for (int i = 0; i < this.achievementlist.Count; i++)
		{
			// Only the first achievement with a matching id advances, and an unknown id is
			// ignored.
			if (this.achievementlist[i].id == achievementid)
			{
				this.achievementlist[i].GetCount(count);
				return;
			}
		}
	}

	public bool AchievementCanGetReward()
	{
		for (int i = 0; i < this.achievementlist.Count; i++)
		{
			if (this.achievementlist[i].completed && !this.achievementlist[i].gotreward)
			{
				return true;
			}
		}
		return false;
	}

	public void GetGold(int _gold)
	{
		this.gold += _gold;
		// Negative amounts lower gold but add nothing to cashearned or achievement 1011 and play
		// no sound.
		if (_gold > 0)
		{
			this.cashearned += _gold;
			this.GetAchivementProgress(1011, _gold);
			SoundEffectAudioController._instance.Play(2);
		}
		// UpdateGold is invoked on every call, so it must have a subscriber or the call throws.
		UpdateGold();
	}

	
	public int id;

	
	public string name;

	
	public CountryEnum country;

	
	public string lastfightdate;

	
	public int lastfightid;

	
	public int level;

	
	public int careerscore;

	
	public int liansheng;

	
	public int power;

	
	public int stun;

	
	public int basestrength;

	
	public int basestamina;

	
	public int basehealth;

	
	public int otherstrength;

	
	public int otherstamina;

	
	public int otherhealth;

	
	public int cash;

	
	public int gold;

	
	public List<RoleItemClass> hairlist;

	
	public List<RoleItemClass> tattoolist;

	
	public List<RoleItemClass> glovelist;

	
	public List<RoleItemClass> shortslist;

	
	public List<RoleItemClass> shoelist;

	
	public List<AchievementClass> achievementlist;

	
	public List<SkillClass> skilllist;

	
	public int skill1id;

	
	public int skill2id;

	
	public int maxhealpackcount;

	
	public int maxbatterycount;

	
	public int maxironfistcount;

	
	public int maxcatpawcount;

	
	public int healpackcount;

	
	public int batterycount;

	
	public int ironfistcount;

	
	public int catpawcount;

	
	public int wincount;

	
	public int hitcount;

	
	public int hittargetcount;

	
	public int knockdowncount;

	
	public int knockdownwincount;

	
	public int lostcount;

	
	public int beknockdownlosecount;

	
	public int cashearned;

	
	public int counterattackcounts;

	
	public int drawncount;

	public static Action UpdateGold;
}
