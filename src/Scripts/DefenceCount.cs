/*
 * Counts defence charges, capped at 3 and shown in a text label; one charge refills every 10
 * seconds while an image fill shows the cooldown.
 */
using UnityEngine;
using UnityEngine.UI;

public class DefenceCount : MonoBehaviour
{
	private void Awake()
	{
		this.UpdateInfo();
	}

	private void Update()
	{
		if (this.defencecount < 3)
		{
			this.defencetimer -= Time.deltaTime;
			if (this.defencetimer < 0f)
			{
				this.defencetimer = 10f;
				this.defencecount++;
				this.defencecount = Mathf.Clamp(this.defencecount, 0, 3);
				this.UpdateInfo();
			}
			// The fill drops from 1 toward 0 as the 10-second timer runs down, and once all
			// charges are full the mask is cleared.
			this.cdmask.fillAmount = this.defencetimer / 10f;
			return;
		}
		if (this.cdmask.fillAmount != 0f)
		{
			this.cdmask.fillAmount = 0f;
		}
	}

	public void SubDefenceCount()
	{
		this.defencecount--;
		this.defencecount = Mathf.Clamp(this.defencecount, 0, 3);
		this.UpdateInfo();
	}

	public void UpdateInfo()
	{
		this.DefenceCountText.text = this.defencecount.ToString();
	}

	
	public Text DefenceCountText;

	
	public Image cdmask;

	
	public int defencecount = 3;

	
	public float defencetimer = 10f;
}
