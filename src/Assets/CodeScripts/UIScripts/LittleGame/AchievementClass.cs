/*
 * Tracks one achievement's progress, threshold and reward. GetCount adds to count until it reaches
 * completecount, then marks the achievement completed and shows it through AchievementDialog if
 * there is an instance; after that, further calls change nothing. CloneAchievement makes a shallow
 * copy, so the copy shares rewarditemid_list with the original.
 */
using System.Collections.Generic;

public class AchievementClass
{
    public int id;
    public string name;
    public string content;
    public string ename;
    public string econtent;
    public int count;
    public int completecount;
    public bool completed;
    public bool gotreward;
    public int rewardgold;
    public List<int> rewarditemid_list;

    public AchievementClass()
    {
        rewarditemid_list = new List<int>();
    }

    //增加成就进度，达到完成数时完成成就并弹出提示
    public void GetCount(int count)
    {
        if (completed)
        {
            return;
        }
        this.count += count;
        if (this.count >= completecount)
        {
            completed = true;
            if (AchievementDialog._instance != null)
            {
                AchievementDialog._instance.Show(this);
            }
        }
    }

    public AchievementClass CloneAchievement()
    {
        return (AchievementClass)MemberwiseClone();
    }
}
