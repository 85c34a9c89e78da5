/*
 * Builds the achievement list panel and animates it in and out. UpdateInfo restarts a coroutine
 * that orders the player's achievements, rebuilds one AchievementUI row per entry, and then
 * refreshes the cached Image and Text lists. Show and Hide tween those cached lists, so the caches
 * must hold the current rows before either runs. The showing flag turns true only when the Show
 * scale tween ends, and false as soon as Hide starts.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AchievementMenu : MonoBehaviour {
    public GameObject achivement_prefab;
    public Transform achievement_trans_parent;
    public RectTransform contentrect;
    public Sprite back_cn;
    public bool showing = false;
    public List<Image> imagelist;
    public List<Text> textlist;
    public void UpdateInfo() {
        // Stopping by name first keeps at most one rebuild running, so a second call doesn't add a
        // second set of rows.
        StopCoroutine("ShowAchievementList");
        StartCoroutine("ShowAchievementList");
    }
    public IEnumerator ShowAchievementList() {
        // SortList reorders the player's own list in place, so the player's list itself comes out
        // in display order.
        List<AchievementClass> achievementlist = SortList(PlayerInfo.playerinfo.achievementlist);
        ToolKits.ClearChild(achievement_trans_parent);
        // Rows are added 0.01 s apart after a 0.3 s pause, so 20 achievements take about 0.5 s to
        // fill in.
        yield return new WaitForSeconds(0.3f);
        for (int i = 0; i < achievementlist.Count; i++) {
            yield return new WaitForSeconds(0.01f);
            GameObject go = Instantiate(achivement_prefab, achievement_trans_parent);
            go.GetComponent<AchievementUI>().UpdateInfo(achievementlist[i]);
        }
        contentrect.anchoredPosition = Vector2.zero;
        // The caches are rebuilt here because the new rows bring their own images and texts, which
        // Show and Hide must also fade.
        imagelist = new List<Image>();
        imagelist.Add(gameObject.GetComponent<Image>());
        imagelist.AddRange(GetComponentsInChildren<Image>().ChangeToList());
        textlist = GetComponentsInChildren<Text>().ChangeToList();
        contentrect.DOAnchorPos(Vector2.zero,1);
    }
    void Awake() {
        imagelist = new List<Image>();
        imagelist.Add(GetComponent<Image>());
        imagelist.AddRange(GetComponentsInChildren<Image>().ChangeToList());
        textlist = GetComponentsInChildren<Text>().ChangeToList();
        if (SellerioKit.IFEnglish == false) {
            // Index 0 is this object's own Image, added first, so the background sprite changes
            // only when the game is not in English.
            imagelist[0].sprite = back_cn;
        }
    }
    public void Show() {
        for (int i = 0; i < textlist.Count; i++) {
            textlist[i].DOColor(new Color(1, 1, 1, 1), 0.3f);
        }
        for (int i = 0; i < imagelist.Count; i++) {
            // The image named BtnMask keeps its color on show, but Hide still fades it to clear.
            if (imagelist[i].name != "BtnMask") {
                imagelist[i].DOColor(new Color(1, 1, 1, 1), 0.3f);
            }
            imagelist[i].rectTransform.localScale = Vector3.one;
        }
        transform.localScale = Vector3.zero;
        transform.DOScale(Vector3.one,0.5f).OnComplete(() => { showing = true;});
    }
    public void Hide() {
        showing = false;
        for (int i = 0; i < textlist.Count; i++) {
            textlist[i].DOColor(new Color(1, 1, 1, 0), 0.3f);
        }
        for (int i = 0; i < imagelist.Count; i++) {
            imagelist[i].DOColor(new Color(1, 1, 1, 0), 0.3f);
        }
        // The panel grows to 1.1 while fading and then collapses to zero scale.
        transform.DOScale(Vector3.one*1.1f, 0.3f).OnComplete(()=> { transform.localScale = Vector3.zero; });
    }
    /// <summary>
    /// For each pair i &lt; j, it swaps when item i is not completed, or when i is completed and
    /// rewarded while j is completed and not rewarded. The swapped entries are written back as
    /// CloneAchievement results into the list it was given, and that same list is returned.
    /// </summary>
    public List<AchievementClass> SortList(List<AchievementClass> list) {
        for (int i = 0; i < list.Count - 1; i++) {
            for (int j = i + 1; j < list.Count; j++) {
                if (list[i].completed == false) {
                    AchievementClass temp = list[i].CloneAchievement();
                    list[i] = list[j].CloneAchievement();
                    list[j] = temp;
                }
                else if (list[i].completed == true && list[i].gotreward == true && list[j].completed == true && list[j].gotreward == false) {
                    AchievementClass temp = list[i].CloneAchievement();
                    list[i] = list[j].CloneAchievement();
                    list[j] = temp;
                }
            }
        }
        return list;
    }
    public void OnCloseBtnClick() {
        SoundEffectAudioController._instance.Play((int)SoundEffectEnum.UIAudios.Close);
    }
}
