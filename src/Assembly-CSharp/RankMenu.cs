using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;
public class RankMenu : UnityEngine.MonoBehaviour
{
	public List<RoleInfoClass> rolelist;
	public List<RoleRankUI> roleuilist;
	public UnityEngine.UI.Text Title;
	public void Show()
	{
		this.rolelist = new List<RoleInfoClass>();
		int num = (int)(CareerClass.Instance.level + 1);
		if (num == 4)
		{
			num = 3;
		}
		this.Title.text = ((CareerLevel)(num - 1)).ToString();
		for (int num2 = 0; num2 < GameDataReader.roledict.Count; num2++)
		{
			RoleInfoClass roleInfoClass = GameDataReader.roledict[num2 + 1001];
			if (roleInfoClass.level == num)
			{
				this.rolelist.Add(roleInfoClass);
			}
		}
		this.rolelist = Enumerable.ToList<RoleInfoClass>(Enumerable.OrderByDescending<RoleInfoClass, int>(this.rolelist, (RoleInfoClass x) => x.careerscore));
		for (int num3 = 0; num3 < this.roleuilist.Count; num3++)
		{
			if (num3 >= this.rolelist.Count)
			{
				this.roleuilist[num3].gameObject.SetActive(false);
			}
			else
			{
				this.roleuilist[num3].gameObject.SetActive(true);
				this.roleuilist[num3].UpdateInfo(this.rolelist[num3]);
			}
		}
	}
}
