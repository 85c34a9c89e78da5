/*
 * Plays the intro timeline and lets key presses skip it in two steps, then fades in the logo near
 * the end and loads the fight scene once.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class EntranceSceneController : MonoBehaviour
{
	private void Awake()
	{
		// In English the skip text is set; otherwise the Logo_cn sprite replaces the logo and is
		// resized and centred.
		if (SellerioKit.IFEnglish)
		{
			this.PressText.text = "Click the screen to skip";
			return;
		}
		this.Logo.sprite = this.Logo_cn;
		this.Logo.rectTransform.sizeDelta = new Vector2(1090f, 330.4f);
		this.Logo.rectTransform.anchoredPosition = Vector2.zero;
	}

	private void Update()
	{
		if (Input.anyKeyDown && this.caninput)
		{
			// The first press jumps the timeline to 9.6 s, and a later press jumps to 18.5 s and
			// disables further input.
			if (this.director.time < 9.6f)
			{
				this.director.time = 9.6f;
			}
			else
			{
				this.director.time = 18.5;
				this.caninput = false;
			}
		}
		// The dastart and startload flags keep these time-triggered steps from repeating on every
		// frame; the scene load begins at 21 s.
		if (this.director.time >= 19.0 && !this.dastart)
		{
			this.Logo.rectTransform.localScale = Vector3.one * 0.5f;
			this.Logo.rectTransform.DOScale(Vector3.one, 2f);
			this.PressText.transform.localScale = Vector3.zero;
			this.Logo.DOColor(Color.white, 5f).OnComplete(delegate
			{
				this.da.DOPlay();
			});
			this.dastart = true;
		}
		if (this.director.time >= 21.0 && !this.startload)
		{
			this.startload = true;
			SceneManager.LoadSceneAsync("FightScene-002");
		}
	}

	private void Start()
	{
		this.SwitchBgm();
	}

	public void SwitchBgm()
	{
		BgmAudioController._instance.Play(2);
	}

	
	public PlayableDirector director;

	
	public bool startload;

	
	public bool dastart;

	
	public Image Logo;

	
	public Sprite Logo_cn;

	
	public Text PressText;

	
	public DOTweenAnimation da;

	
	public bool caninput = true;
}
