/*
 * Fills a statistics panel from its child Text components. The RoundClass overloads show one
 * round's hit rate, best combo, damage and level for the player or the enemy. The parameterless
 * overloads show whole-fight combo and damage, average hit rate and level over every round, and
 * write a letter grade into FightSceneController. The two layouts use different Text indexes.
 */
using UnityEngine;
using UnityEngine.UI;

public class RoundUI_GameStatistic : MonoBehaviour {
   

    /// <summary>
    /// hitrate====>命中率
    /// highestcombo=====>最高连击
    /// 伤害===>damage
    /// 战斗评级===》combatrating
    /// </summary>
    public Text[] texts;

    //英文对应
    public string hitrate_str = "HITRATE ";
    public string highestcombo_str = "HIGHEST COMBO ";
    public string damage_str = "DAMAGE ";

    void Awake()
    {
        // Collected in hierarchy order, so the order of the child objects decides which slot each
        // label fills; slot 0 is the title.
        texts = GetComponentsInChildren<Text>();

        if (!SellerioKit.IFEnglish)
        {
            hitrate_str = "命中率 ";
            highestcombo_str = "最高连击 ";
            damage_str = "伤害 ";
            // Only the ROUND word in the title is localized here; the prefixes set above are
            // applied when the values are written later.
            if(texts[0].text.Contains("ROUND"))
                texts[0].text = texts[0].text.Replace("ROUND","回合");
        }
    }

    public void UpdateInfo(RoundClass round)
    {
        // Per-round layout: hit rate, combo and damage go in slots 1 to 3, and the level goes in
        // slot 4.
        texts[1].text = hitrate_str+round.playerhitrate+"%";
        texts[2].text = highestcombo_str + round._playerhighestcombo;
        texts[3].text = damage_str + round._playerdamage;
        texts[4].text = round.playeravglevel.ToString();
    }
    public void UpdateInfo()
    {
        // Whole-fight layout: combo in slot 1, damage in slot 2, hit rate in slot 0 and grade in
        // slot 3.
        texts[1].text = highestcombo_str + FightSceneController._instance.playerhighestcombo;
        texts[2].text = damage_str + FightSceneController._instance.playerdamage;

        int hittotlaRate = 0;
        int avglevel = 0; 
        // Sums the first maxround entries of rounds, truncating each level to an int before adding
        // it. For example, hit rates of 60, 70 and 85 over 3 rounds give 215 / 3 = 71.67, shown as
        // 71%.
        for(int i=0;i<FightSceneController.maxround;i++)
        {
            avglevel +=(int) FightSceneController._instance.rounds[i].playeravglevel;
            hittotlaRate += FightSceneController._instance.rounds[i].playerhitrate;
        }

        texts[0].text = hitrate_str + (int)(hittotlaRate / (float)FightSceneController.maxround) + "%";

        float hitavglevel = avglevel / (float)FightSceneController.maxround;

        // A lower average gives a better grade: below 0.4 is S, below 1.4 is A, below 2.4 is B,
        // below 3.4 is C, and anything else is D. Levels of 1, 2 and 2 average 1.67, which grades
        // B.
        if (hitavglevel<0.4)
        {
            FightSceneController._instance.playerfinallevel = HitLevel.S;
            texts[3].text = "S";
        }
        else if (hitavglevel < 1.4)
        {
            FightSceneController._instance.playerfinallevel = HitLevel.A;
            texts[3].text = "A";
        }
        else if (hitavglevel < 2.4)
        {
            FightSceneController._instance.playerfinallevel = HitLevel.B;
            texts[3].text = "B";
        }
        else if (hitavglevel < 3.4)
        {
            FightSceneController._instance.playerfinallevel = HitLevel.C;
            texts[3].text = "C";
        }
        else
        {
            FightSceneController._instance.playerfinallevel = HitLevel.D;
            texts[3].text = "D";
        }
    }

    public void UpdateEnemyInfo(RoundClass round)
    {
        texts[1].text = hitrate_str + round.enemyhitrate + "%";
        texts[2].text = highestcombo_str + round._enemyhighestcombo;
        texts[3].text = damage_str + round._enemydamage;
        texts[4].text = round.enemyavglevel.ToString();
    }
    /// <summary>
    /// Mirrors the player version using the enemy's figures and stores the grade in
    /// enemyfinallevel.
    /// </summary>
    public void UpdateEnemyInfo()
    {
        texts[1].text = highestcombo_str + FightSceneController._instance.enemyhighestcombo;
        texts[2].text = damage_str + FightSceneController._instance.enemydamage;

        int hittotlaRate = 0;
        int avglevel = 0;
        for (int i = 0; i < FightSceneController.maxround; i++)
        {
            avglevel += (int)FightSceneController._instance.rounds[i].enemyavglevel;
            hittotlaRate += FightSceneController._instance.rounds[i].enemyhitrate;
        }

        texts[0].text = hitrate_str + (int)(hittotlaRate / (float)FightSceneController.maxround) + "%";

        float hitavglevel = avglevel / (float)FightSceneController.maxround;

        if (hitavglevel < 0.4)
        {
            FightSceneController._instance.enemyfinallevel = HitLevel.S;
            texts[3].text = "S";
        }
        else if (hitavglevel < 1.4)
        {
            FightSceneController._instance.enemyfinallevel = HitLevel.A;
            texts[3].text = "A";
        }
        else if (hitavglevel < 2.4)
        {
            FightSceneController._instance.enemyfinallevel = HitLevel.B;
            texts[3].text = "B";
        }
        else if (hitavglevel < 3.4)
        {
            FightSceneController._instance.enemyfinallevel = HitLevel.C;
            texts[3].text = "C";
        }
        else
        {
            FightSceneController._instance.enemyfinallevel = HitLevel.D;
            texts[3].text = "D";
        }
    }
}
