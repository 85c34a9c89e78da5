/*
 * Confirm dialog for starting the tutorial: Show darkens the backdrop and scales the panel in, and
 * Yes loads the fight scene in tutorial mode.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class AskTutorialsMenu : MonoBehaviour {
    public Image backimage;
    public RectTransform rect;
    public void Show() {
        transform.localScale = Vector3.one;
        backimage.DOColor(new Color(0, 0, 0,0.7f), 0.3f);

        rect.DOScale(Vector3.one , 0.3f);

    }
    public void Hide() {
        backimage.DOColor(new Color(0, 0, 0, 0), 0.3f);
        // The root is set to zero scale only after the panel shrinks, which hides the dialog.
        rect.DOScale(Vector3.zero, 0.3f).OnComplete(()=> { transform.localScale = Vector3.zero; });
    }
    public void OnYesBtnClick() {
        SoundEffectAudioController._instance.Play((int)SoundEffectEnum.UIAudios.Close);
        MainSceneController.LoadFightScene(GameModelEnum.Tutorials);
    }
    public void OnCloseBtnClick() {
        SoundEffectAudioController._instance.Play((int)SoundEffectEnum.UIAudios.Close);
        Hide();
    }
}
