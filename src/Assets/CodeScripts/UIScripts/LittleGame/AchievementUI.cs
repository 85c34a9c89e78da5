/*
 * Shows one achievement row with name, description, lock or reward sprite, and a claim button. The
 * button and a spinning glitter are active only for achievements that are completed but not yet
 * rewarded. Claiming marks the achievement rewarded, redraws the row and opens the reward popup
 * with its gold.
 */
using UnityEngine;
using UnityEngine.UI;
public class AchievementUI : MonoBehaviour {
    public Image state_achievement;
    public Text name_achievement;
    public Text content_achievement;
    public Sprite LockSprite;
    public Sprite CanGetRewardSprite;
    public Sprite CanGetRewardSprite_cn;
    public Sprite UnLockSprite;
    public Transform GlitterTrans;
    public Button GetRewardBtn;
    public AchievementClass _achievement;
    private void Awake() {
        if (SellerioKit.IFEnglish == false) {
            // The sprite is swapped once here, so UpdateInfo picks the right language version
            // without checking it again.
            CanGetRewardSprite = CanGetRewardSprite_cn;
        }
    }
    public void UpdateInfo(AchievementClass achivement) {
        _achievement = achivement;
        if (SellerioKit.IFEnglish) {
            name_achievement.text = achivement.ename;
            content_achievement.text = achivement.econtent;
            content_achievement.fontSize = 21;
        } else {
            name_achievement.text = achivement.name;
            content_achievement.text = achivement.content;
        } 
        // The button starts disabled and is enabled only in the completed-but-unrewarded branch.
        GetRewardBtn.interactable = false;
        if (achivement.completed == true) {
            state_achievement.color = Color.white;
            if (achivement.gotreward == true) {
                state_achievement.sprite = UnLockSprite;
                GlitterTrans.gameObject.SetActive(false);
            }
            else {
                GetRewardBtn.interactable = true;
                state_achievement.sprite = CanGetRewardSprite;
                GlitterTrans.gameObject.SetActive(true);
            }
        }
        else {
            state_achievement.color = new Color(0.5058824f, 0.5058824f, 0.5058824f,1);
            GlitterTrans.gameObject.SetActive(false);
            state_achievement.sprite = LockSprite;
        }
    }
    private void Update() {
        if( _achievement!=null && _achievement.completed == true &&_achievement.gotreward == false) {
            // Spins the glitter a bit each frame while the reward is waiting to be claimed.
            GlitterTrans.Rotate(GlitterTrans.forward);
        }
    }
    public void OnGetRewardBtnClick() {
        SoundEffectAudioController._instance.Play((int)SoundEffectEnum.UIAudios.Close);
        // The flag is set before UpdateInfo so the row redraws in its claimed state with the
        // button disabled.
        _achievement.gotreward = true;
        UpdateInfo(_achievement);
        MainMenuUIController._instance.mainmenu.Update2Second();
        GetRewardMenu._instance.Show(_achievement.rewardgold);
    }
}
