/*
 * Runs character creation: a country choice and a name entry. Picking a country shows that
 * country's body texture and moves a highlight onto its button each frame. Confirm checks the
 * input and then writes the player's name and country, saves the role data, marks a new game as
 * started and shows the main menu.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
public class CreateRoleMenu : MonoBehaviour
{
	public CountryEnum SelectCountry;
	public InputField InputName;
	public Material bodymaterial;
	public Image[] countrybtns;
	public RectTransform backglitter;
	public Image back_img;
	public Text inputLabel;
	public Image ConfirmImg;
	public Sprite confirm_cn;
	private void Awake()
	{
		this.SelectCountry = CountryEnum.Null;
		if (!SellerioKit.IFEnglish)
		{
			this.inputLabel.text = "请输入你的名字:";
			this.ConfirmImg.sprite = this.confirm_cn;
		}
	}
	private void Start()
	{
		// Start picks country 1 by default, so a country is already selected before the player
		// touches anything.
		this.OnCountryBtnClick(1);
	}
	public void OnCountryBtnClick(int countryindex)
	{
		SoundEffectAudioController._instance.Play((int)SoundEffectEnum.UIAudios.Close);
		this.SelectCountry = (CountryEnum)countryindex;
		// The body texture is looked up by country, so every selectable country needs an entry in
		// that dictionary.
		this.bodymaterial.mainTexture = GameDataReader.body_tex_dict[this.SelectCountry];
	}
	private void Update()
	{
		if (this.SelectCountry != CountryEnum.Null)
		{
			// Country values start at 1 and buttons start at index 0, so country 1 maps to
			// countrybtns[0].
			this.backglitter.position = this.countrybtns[(int)this.SelectCountry - 1].transform.position;
		}
	}
	public void OnConfirmBtnClick()
	{
		SoundEffectAudioController._instance.Play((int)SoundEffectEnum.UIAudios.Close);
		// Each check logs a message and returns early. A name that is blank after trimming, or
		// longer than 10 characters after trimming, is rejected; an 11-letter name fails.
		if (this.InputName.text.Trim() == string.Empty)
		{
			Debug.Log("姓名不能为空");
			return;
		}
		if (this.InputName.text.Trim().Length > 10)
		{
			Debug.Log("请限制名字长度在10以内");
			return;
		}
		if (this.SelectCountry == CountryEnum.Null)
		{
			Debug.Log("请选择国籍");
			return;
		}
		PlayerInfo.playerinfo.name = this.InputName.text.Trim();
		PlayerInfo.playerinfo.country = this.SelectCountry;
		GameDataReader.CopyXmlToLocal();
		GameDataReader.SaveRoleInfo();
		// The new-game flag is written to PlayerPrefs and to the static field, so both read 1 from
		// here on.
		PlayerPrefs.SetInt("newgame", 1);
		GameDataReader.newgame = 1;
		MainMenuUIController._instance.Show();
	}
}
