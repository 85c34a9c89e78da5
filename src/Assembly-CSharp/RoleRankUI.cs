/*
 * Fills one leaderboard row with a role's name, score, winning streak, strength, stamina and
 * health, plus its country flag. The labels are in English or Chinese.
 */
using UnityEngine;
using UnityEngine.UI;
public class RoleRankUI : MonoBehaviour
{
	public Text NameText;
	public Text ScoreText;
	public Text WinningStreak;
	public Text StrengthText;
	public Text StaminaText;
	public Text HealthText;
	public Image CoutrunyImg;
	public void UpdateInfo(RoleInfoClass roleinfo)
	{
		this.NameText.text = roleinfo.name;
		if (SellerioKit.IFEnglish)
		{
			this.ScoreText.text = "SCORE：" + roleinfo.careerscore.ToString();
			this.WinningStreak.text = "WINNING STREAK：" + roleinfo.liansheng.ToString();
			this.StrengthText.text = "STRENGTH：" + roleinfo.basestrength.ToString();
			this.StaminaText.text = "STAMINA：" + roleinfo.basestamina.ToString();
			this.HealthText.text = "HEALTH：" + roleinfo.basehealth.ToString();
			// English labels are longer, so the font size drops to 20, the streak text may
			// overflow sideways, and score and streak move to fixed positions; the Chinese branch
			// leaves sizes and positions as they are.
			this.NameText.fontSize = 20;
			this.ScoreText.fontSize = 20;
			this.WinningStreak.fontSize = 20;
			this.StrengthText.fontSize = 20;
			this.StaminaText.fontSize = 20;
			this.HealthText.fontSize = 20;
			this.WinningStreak.horizontalOverflow = HorizontalWrapMode.Overflow;
			this.ScoreText.rectTransform.anchoredPosition = new Vector2(36f, 19.978f);
			this.WinningStreak.rectTransform.anchoredPosition = new Vector2(211f, 19.99f);
		}
		else
		{
			this.ScoreText.text = "积分：" + roleinfo.careerscore.ToString();
			this.WinningStreak.text = "连胜：" + roleinfo.liansheng.ToString();
			this.StrengthText.text = "力量：" + roleinfo.basestrength.ToString();
			this.StaminaText.text = "耐力：" + roleinfo.basestamina.ToString();
			this.HealthText.text = "生命：" + roleinfo.basehealth.ToString();
		}
		// The flag sprite is looked up by country, so each role's country needs an entry in that
		// dictionary.
		this.CoutrunyImg.sprite = GameDataReader.country_spirte_dict[roleinfo.country];
	}
}
