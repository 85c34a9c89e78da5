using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
public class CreateRoleMenu : UnityEngine.MonoBehaviour
{
	public CountryEnum SelectCountry;
	public UnityEngine.UI.InputField InputName;
	public UnityEngine.Material bodymaterial;
	public UnityEngine.UI.Image[] countrybtns;
	public UnityEngine.RectTransform backglitter;
	public UnityEngine.UI.Image back_img;
	public UnityEngine.UI.Text inputLabel;
	public UnityEngine.UI.Image ConfirmImg;
	public UnityEngine.Sprite confirm_cn;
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
		this.OnCountryBtnClick(1);
	}
	public void OnCountryBtnClick(int countryindex)
	{
		SoundEffectAudioController._instance.Play((int)SoundEffectEnum.UIAudios.Close);
		this.SelectCountry = (CountryEnum)countryindex;
		this.bodymaterial.mainTexture = GameDataReader.body_tex_dict[this.SelectCountry];
	}
	private void Update()
	{
		if ((int)this.SelectCountry != 0)
		{
			this.backglitter.position = this.countrybtns[(int)this.SelectCountry - 1].transform.position;
		}
	}
	public void OnConfirmBtnClick()
	{
		SoundEffectAudioController._instance.Play((int)SoundEffectEnum.UIAudios.Close);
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
		if ((int)this.SelectCountry == 0)
		{
			Debug.Log("请选择国籍");
			return;
		}
		PlayerInfo.playerinfo.name = this.InputName.text.Trim();
		PlayerInfo.playerinfo.country = this.SelectCountry;
		GameDataReader.CopyXmlToLocal();
		GameDataReader.SaveRoleInfo();
		PlayerPrefs.SetInt("newgame", 1);
		GameDataReader.newgame = 1;
		MainMenuUIController._instance.Show();
	}
}
