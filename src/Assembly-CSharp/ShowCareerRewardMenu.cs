/*
 * Plays the career result popup. It shows the gold reward and animates a progress bar from the
 * earlier progress to the current one, wrapping around if the career level changed. Show sets the
 * start state and chains the tweens. While startprogress is true, Update copies the bar's fill
 * into the percent text. Hide sets the final texts, waits, sends the gold to the career menu and
 * collapses the popup.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
public class ShowCareerRewardMenu : MonoBehaviour
{
	public Image backimage;
	public Transform rewardmenu;
	public int earlyprogress;
	public CareerLevel earlylevel;
	public Text ProgressBarText;
	public Image ProgressBar;
	public Text GoldText;
	public Text Level;
	public RectTransform goldtrans;
	public bool startprogress;
	public void Show(int ep, CareerLevel el)
	{
		transform.localScale = Vector3.one;
		this.backimage.DOColor(new Color(0f, 0f, 0f, 0.5f), 1.3f);
		this.earlyprogress = ep;
		this.GoldText.text = GameResult.result.rewardgold.ToString();
		this.ProgressBarText.text = ep + "%";
		// A higher current level starts the bar near full at 0.9; a lower one starts it near empty
		// at 0.1; the same level starts at the earlier progress, for example 80 as 0.8.
		if (CareerClass.Instance.level > el)
		{
			this.ProgressBar.fillAmount = 0.9f;
		}
		else if (CareerClass.Instance.level < el)
		{
			this.ProgressBar.fillAmount = 0.1f;
		}
		else
		{
			this.ProgressBar.fillAmount = ep / 100f;
		}

		// 如果是英文标准的话改变level文字
		if (SellerioKit.IFEnglish)
		{
			this.Level.text = el.ToString();
		}
		else
		{
			switch (el)
			{
			case CareerLevel.Novice:
				this.Level.text = "入门拳击手";
				break;
			case CareerLevel.Amateur:
				this.Level.text = "业余拳击手";
				break;
			case CareerLevel.Pro:
				this.Level.text = "职业拳击手";
				break;
			default:
				this.Level.text = "拳击之王";
				break;
			}
		}
		this.rewardmenu.DOScale(Vector3.one, 1.3f).OnComplete(delegate
		{
			// The root is already at scale one, so this 0.3 s tween only adds a pause before the
			// bar moves.
			transform.DOScale(Vector3.one, 0.3f).OnComplete(delegate
			{
				this.startprogress = true;
				// On a level up, the bar fills to 1, resets to 0 and rises to the new progress. On
				// a level down, it drains to 0, resets to 1 and falls to the new progress.
				if (CareerClass.Instance.level > el)
				{
					this.ProgressBar.fillAmount = 0.9f;
					this.ProgressBar.DOFillAmount(1f, 1f).OnComplete(delegate
					{
						this.ProgressBar.fillAmount = 0f;
						this.ProgressBar.DOFillAmount(CareerClass.Instance.progress / 100f, 1f).OnComplete(delegate
						{
							this.Hide();
						});
					});
					return;
				}
				if (CareerClass.Instance.level < el)
				{
					this.ProgressBar.fillAmount = 0.1f;
					this.ProgressBar.DOFillAmount(0f, 1f).OnComplete(delegate
					{
						this.ProgressBar.fillAmount = 1f;
						this.ProgressBar.DOFillAmount(CareerClass.Instance.progress / 100f, 1f).OnComplete(delegate
						{
							this.Hide();
						});
					});
					return;
				}
				// At the same level, the bar moves straight to the new progress over 2 s: from 80
				// to 95, it goes 0.8 to 0.95 and the text counts up.
				this.ProgressBar.DOFillAmount(CareerClass.Instance.progress / 100f, 2f).OnComplete(delegate
				{
					this.Hide();
				});
			});
		});
	}
	public void Hide()
	{
		// Counting stops before the final percent and level text are written, so Update does not
		// overwrite them.
		this.startprogress = false;
		this.ProgressBarText.text = CareerClass.Instance.progress + "%";
		this.Level.text = CareerClass.Instance.Level;
		// Scaling to the current scale over 2 s works as a delay before gold flies out, which only
		// happens when the reward is above zero.
		transform.DOScale(Vector3.one, 2f).OnComplete(delegate
		{
			if (GameResult.result.rewardgold > 0)
			{
				AddGoldTween.addgoldtween.StartTween(this.goldtrans, MainMenuUIController._instance.careermenu.goldtrans);
			}
			this.backimage.DOColor(new Color(0f, 0f, 0f, 0f), 0.5f);
			this.rewardmenu.DOScale(Vector3.zero, 0.5f).OnComplete(delegate
			{
				transform.localScale = Vector3.zero;
			});
		});
	}
	public void Update()
	{
		if (this.startprogress)
		{
			// The percent text follows the bar each frame and is cut down to a whole number, so a
			// fill of 0.956 shows 95%.
			this.ProgressBarText.text = (int)(this.ProgressBar.fillAmount * 100f) + "%";
		}
	}
}
