/*
 * Shows one news item's date and its content in English or Chinese.
 */
using UnityEngine.UI;
public class NewsUI : UnityEngine.MonoBehaviour
{
	public Text content;
	public Text date;
	public void UpdateInfo(NewsClass news)
	{
		if (SellerioKit.IFEnglish)
		{
			this.content.text = news.econtent;
		}
		else
		{
			this.content.text = news.content;
		}
		this.date.text = news.date;
	}
}
