/*
 * Builds a leaderboard for one career tier. It collects the roles of that level, sorts them by
 * career score from highest to lowest, and fills the fixed row widgets, hiding rows with no role.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;
public class RankMenu : UnityEngine.MonoBehaviour
{
	public List<RoleInfoClass> rolelist;
	public List<RoleRankUI> roleuilist;
	public Text Title;
	public void Show()
	{
		this.rolelist = new List<RoleInfoClass>();
		// The role level is one more than the career level's number, capped at 3, and the title
		// shows the CareerLevel named by that value minus one.
		int rolelevel = (int)(CareerClass.Instance.level + 1);
		if (rolelevel == 4)
		{
			rolelevel = 3;
		}
		this.Title.text = ((CareerLevel)(rolelevel - 1)).ToString();
		for (int i = 0; i < GameDataReader.roledict.Count; i++)
		{
			// Role ids are read as consecutive keys from 1001 up to 1000 plus the dictionary
			// count.
			RoleInfoClass roleInfoClass = GameDataReader.roledict[i + 1001];
			if (roleInfoClass.level == rolelevel)
			{
				this.rolelist.Add(roleInfoClass);
			}
		}
		this.rolelist = this.rolelist.OrderByDescending(x => x.careerscore).ToList();
		for (int i = 0; i < this.roleuilist.Count; i++)
		{
			if (i >= this.rolelist.Count)
			{
				this.roleuilist[i].gameObject.SetActive(false);
			}
			else
			{
				this.roleuilist[i].gameObject.SetActive(true);
				this.roleuilist[i].UpdateInfo(this.rolelist[i]);
			}
		}
	}
}
