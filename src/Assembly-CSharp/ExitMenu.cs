/*
 * Shows a quit confirmation dialog. Awake picks the English or Chinese versions of its three
 * images. Yes quits the application; No or Escape hide the dialog by deactivating it.
 */
using UnityEngine;
using UnityEngine.UI;
public class ExitMenu : MonoBehaviour
{
	public Image Exit_EN;
	public Image Exit_CN;
	public Image Yes_EN;
	public Image Yes_CN;
	public Image No_EN;
	public Image No_CN;
	public bool showing;
	private void Awake()
	{
		this.Exit_EN.gameObject.SetActive(SellerioKit.IFEnglish);
		this.Exit_CN.gameObject.SetActive(!SellerioKit.IFEnglish);
		this.Yes_EN.gameObject.SetActive(SellerioKit.IFEnglish);
		this.Yes_CN.gameObject.SetActive(!SellerioKit.IFEnglish);
		this.No_EN.gameObject.SetActive(SellerioKit.IFEnglish);
		this.No_CN.gameObject.SetActive(!SellerioKit.IFEnglish);
	}
	public void OnYesBtnClick()
	{
		Application.Quit();
	}
	public void OnNoBtnClick()
	{
		this.Hide();
	}
	public void Show()
	{
		this.showing = true;
		gameObject.SetActive(true);
	}
	public void Hide()
	{
		this.showing = false;
		gameObject.SetActive(false);
	}
	private void Update()
	{
		// Update does not run on an inactive object, so Escape only closes the dialog while it is
		// shown.
		if (Input.GetKeyDown(KeyCode.Escape) && this.showing)
		{
			this.Hide();
		}
	}
}
