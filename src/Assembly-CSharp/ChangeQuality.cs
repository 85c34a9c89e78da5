/*
 * Confirmation panel for switching to low quality: Show reveals it by scale, Yes plays a sound,
 * sets low quality, marks a first load and reloads LoadScene, and No hides it again.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class ChangeQuality : MonoBehaviour
{
	public void Show()
	{
		transform.localScale = Vector3.one;
	}
	public void YesBtnClick()
	{
		SoundEffectAudioController._instance.Play((int)SoundEffectEnum.UIAudios.Close);
		QualitySelect.ChangeToLow();
		GameDataReader.firstload = true;
		SceneManager.LoadScene("LoadScene");
	}
	public void NoBtnClick()
	{
		SoundEffectAudioController._instance.Play((int)SoundEffectEnum.UIAudios.Close);
		transform.localScale = Vector3.zero;
	}
}
