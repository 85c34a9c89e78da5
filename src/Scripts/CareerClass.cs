/*
 * Holds one career: the date, the level with its 0-100 progress, the fight counters, and the news
 * and match lists. AddProgress moves progress and level together and passes the matching fighter
 * level, 1 to 3, to PlayerInfo. CreateNextEnemyNews picks an opponent of that fighter level from
 * GameDataReader.roledict and announces it. Each news method returns a NewsClass holding Chinese
 * and English text, stamped with the current date string. GetYMD and UpdateDate convert between
 * that string and the year, month and day fields, so UpdateDate must run after the fields change
 * for later news to carry the new date.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 生涯数据类
/// </summary>
public class CareerClass
{
    public static CareerClass Instance;

    //日期 年-月-日
    public string date;
    public int year;
    public int month;
    public int day;

    public CareerLevel level;
    //当前等级的进度 0-100
    public int progress;
    //距上场比赛的天数，到finishday时比赛
    public int days;
    public int finishday;
    //下一个对手id，0为还没有
    public int nextenemyid;

    public int KO;
    public int HitTarget;
    public int Damage;
    public int WON;
    public int KnockDown;
    public int knockeddown;
    public int Counterattack;
    public int Lost;
    public int LostByKO;
    public int drawn;

    public List<NewsClass> newslist;
    public List<MatchClass> matchlist;

    //随机新闻 {0}为某个拳手的名字
    private static string[] flavournews = { "{0}在训练中表现出色。", "{0}昨晚赢得了一场精彩的比赛。", "{0}宣布将挑战更强的对手。", "{0}在比赛中受了轻伤，正在休养。" };
    /// <summary>
    /// Must keep the same length and order as flavournews, since Createnews uses one index for
    /// both.
    /// </summary>
    private static string[] eflavournews = { "{0} impressed everyone in training.", "{0} won a thrilling fight last night.", "{0} announced he will take on tougher opponents.", "{0} picked up a minor injury and is resting." };

    public CareerClass()
    {
        newslist = new List<NewsClass>();
        matchlist = new List<MatchClass>();
    }

    //显示用的等级名
    public string Level
    {
        get
        {
            // English shows the enum name; in Chinese, Star and any value not listed fall to the
            // last name.
            if (SellerioKit.IFEnglish)
            {
                return level.ToString();
            }
            switch (level)
            {
                case CareerLevel.Novice:
                    return "入门拳击手";
                case CareerLevel.Amateur:
                    return "业余拳击手";
                case CareerLevel.Pro:
                    return "职业拳击手";
                default:
                    return "拳击之王";
            }
        }
    }

    public void GetYMD()
    {
        // Expects three dash-separated integers; a missing or non-numeric part makes int.Parse
        // throw.
        string[] dates = date.Split('-');
        year = int.Parse(dates[0]);
        month = int.Parse(dates[1]);
        day = int.Parse(dates[2]);
    }

    public void UpdateDate()
    {
        // Written without zero padding: month 3 and day 5 give "-3-5" at the end.
        date = year + "-" + month + "-" + day;
    }

    //增加进度，满100升级，小于0降级
    public CareerLevel AddProgress(int add)
    {
        // One level per call: progress 90 plus 25 is 115, so the level rises and progress becomes
        // 15; 10 minus 30 is -20, so the level falls and progress becomes 80. At Star progress
        // stops at 100 and at Novice at 0, and adding 250 from 0 leaves 150.
        progress += add;
        if (progress >= 100)
        {
            if (level < CareerLevel.Star)
            {
                level++;
                progress -= 100;
            }
            else
            {
                progress = 100;
            }
        }
        else if (progress < 0)
        {
            if (level > CareerLevel.Novice)
            {
                level--;
                progress += 100;
            }
            else
            {
                progress = 0;
            }
        }
        // Written on every call, even when the level stays the same.
        PlayerInfo.playerinfo.level = RoleLevel;
        return level;
    }

    //当前等级的拳手等级 1-3
    private int RoleLevel
    {
        // Star gives 3 and every other level its enum value plus one.
        get { return level == CareerLevel.Star ? 3 : (int)level + 1; }
    }

    //选出当前等级的下一个对手，并发布新闻
    public void CreateNextEnemyNews()
    {
        List<RoleInfoClass> enemys = new List<RoleInfoClass>();
        foreach (RoleInfoClass role in GameDataReader.roledict.Values)
        {
            // Id 1001 is never chosen; with no role at this level the list is empty and indexing
            // it throws.
            if (role.id != 1001 && role.level == RoleLevel)
            {
                enemys.Add(role);
            }
        }
        RoleInfoClass enemy = enemys[Random.Range(0, enemys.Count)];
        nextenemyid = enemy.id;
        newslist.Add(MakeNews("下一场比赛的对手是" + enemy.name + "！", "Your next opponent is " + enemy.name + "!"));
    }

    public NewsClass Createnews()
    {
        List<RoleInfoClass> roles = new List<RoleInfoClass>();
        foreach (RoleInfoClass role in GameDataReader.roledict.Values)
        {
            // Same exclusion of id 1001; an empty list throws here too.
            if (role.id != 1001)
            {
                roles.Add(role);
            }
        }
        string name = roles[Random.Range(0, roles.Count)].name;
        int i = Random.Range(0, flavournews.Length);
        return MakeNews(string.Format(flavournews[i], name), string.Format(eflavournews[i], name));
    }

    public NewsClass GetAdsNews()
    {
        string name = PlayerInfo.playerinfo.name;
        return MakeNews(name + "接受了一家公司的代言邀请。", name + " signed an endorsement deal with a company.");
    }

    public NewsClass GetFightNews(RoleInfoClass enemy, bool win)
    {
        string name = PlayerInfo.playerinfo.name;
        if (win)
        {
            return MakeNews(name + "击败了" + enemy.name + "！", name + " defeated " + enemy.name + "!");
        }
        return MakeNews(name + "输给了" + enemy.name + "。", name + " lost to " + enemy.name + ".");
    }

    private NewsClass MakeNews(string content, string econtent)
    {
        // Takes the date string as it stands.
        NewsClass news = new NewsClass();
        news.date = date;
        news.content = content;
        news.econtent = econtent;
        return news;
    }
}
