/// <summary>
/// Fills one match-history row with the player's name versus the opponent, the date, the level and
/// a win or lose sprite. Awake replaces the sprites with Chinese ones when English is off.
/// </summary>
public class MatchStatsUI : UnityEngine.MonoBehaviour
{
	public UnityEngine.UI.Text VSRole;
	public UnityEngine.UI.Text Date;
	public UnityEngine.UI.Text Level;
	public UnityEngine.Sprite winsprite;
	public UnityEngine.Sprite losesprite;
	public UnityEngine.Sprite winsprite_cn;
	public UnityEngine.Sprite losesprite_cn;
	public UnityEngine.UI.Image winorloseimage;
	private void Awake()
	{
        // 如果不是英文的话就换图片
		if (!SellerioKit.IFEnglish)
		{
			this.winsprite = this.winsprite_cn;
			this.losesprite = this.losesprite_cn;
		}
	}
	public void UpdateInfo(MatchClass match)
	{
		this.VSRole.text = PlayerInfo.playerinfo.name + " vs " + match.enemyname;
		this.Date.text = match.date.ToString();
		this.winorloseimage.sprite = (match.win ? this.winsprite : this.losesprite);
		this.Level.text = match.level;
	}
}
