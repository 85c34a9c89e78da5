/*
 * Runs one shop slot for a cosmetic item. UpdateInfo finds the player's record for this id in the
 * list that matches the slot's type, then shows it as equipped, owned or priced. Clicking previews
 * the item on the character and equips it if owned; buying deducts the price, marks the item
 * owned, equips it and saves. Both paths ask the shop menu to refresh the slots of this type.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 折扣商店界面的每一个UI类
/// </summary>
public class ItemUI : MonoBehaviour
{
    // 物品ID,物品类型
    public int id;
    public ItemType type;
    /// <summary>
    /// Filled by UpdateInfo, so the click handlers need UpdateInfo to have run first.
    /// </summary>
    public RoleItemClass roleitem;
    public Image BackImage;
    public Text GoldValueText;
    public Sprite EquipedSprite;
    public Sprite UnEquipedSprite;
    public Image Icon;

    private void Awake()
    {
        // id must be a key in GameDataReader.item_icon_dict.
        Icon.sprite = GameDataReader.item_icon_dict[id];
    }

    /// <summary>
    /// 更新信息方法
    /// </summary>
    public void UpdateInfo()
    {
        // 根据玩家的各类物品情况和物品类型，获取物品列表。
        List<RoleItemClass> list;
        switch (type)
        {
            case ItemType.Hair:
                list = PlayerInfo.playerinfo.hairlist;
                break;

            case ItemType.Tattoo:
                list = PlayerInfo.playerinfo.tattoolist;
                break;

            case ItemType.Shoe:
                list = PlayerInfo.playerinfo.shoelist;
                break;

            case ItemType.Shorts:
                list = PlayerInfo.playerinfo.shortslist;
                break;

            // Any type other than the four named ones reads the glove list.
            default:
                list = PlayerInfo.playerinfo.glovelist;
                break;
        }

        // 找到相匹配的物品ID
        for (int i = 0; i < list.Count; ++i)
        {
            // The loop does not stop at a match, so if there are duplicates the last one wins; if
            // nothing matches, roleitem keeps its previous value.
            if (list[i].item.id == id)
            {
                roleitem = list[i];
            }
        }
       
        if (roleitem.buyed)
        {
            // 更新购买或装备后的界面显示
            if (roleitem.equiped)
            {
                BackImage.sprite = EquipedSprite;
            }
            else
            {
                BackImage.sprite = UnEquipedSprite;
            }
            // The price tag is the parent of GoldValueText. It is hidden for owned items and shown
            // with the price for unowned ones.
            GoldValueText.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            // 刷新未购买的物品
            BackImage.sprite = UnEquipedSprite;
            GoldValueText.text = roleitem.item.price.ToString();
            GoldValueText.transform.parent.gameObject.SetActive(true);
        }
    }

    #region BtnMethod========================================================

    /// <summary>
    /// 点击物品的方法
    /// </summary>
    public void OnClick()
    {
        // 播放按钮音效
        SoundEffectAudioController._instance.Play((int)SoundEffectEnum.UIAudios.Close);
        // 人物界面更新为该物品的材质
        UpdateRoleTexture._instance.UpdatePlayerMaterialByItem(roleitem.item);
        // 如果已经购买但没有装备，则点击的时候装备该物品
        if (roleitem.buyed && !roleitem.equiped)
        {
            // 装备后保存人物数据
            PlayerInfo.playerinfo.EquipItem(roleitem);
            // Only a bought item that is not yet equipped changes the save; clicking an unowned
            // item just previews it.
            GameDataReader.SaveRoleInfo();
        }
        // 更新界面信息
        MainMenuUIController._instance.shopmenu.UpdateInfo((int)type);
    }

    /// <summary>
    /// 购买方法
    /// </summary>
    public void OnBuyBtnClick()
    {
        // The preview is applied before the gold check, so it shows even when the purchase fails.
        SoundEffectAudioController._instance.Play((int)SoundEffectEnum.UIAudios.Close);
        // 人物界面更新为该物品的材质
        UpdateRoleTexture._instance.UpdatePlayerMaterialByItem(roleitem.item);
        // 如果比物品价格多，则执行改变方法
        if (PlayerInfo.playerinfo.gold >= roleitem.item.price)
        {
            // 进行购买后玩家道具等信息改变
            PlayerInfo.playerinfo.GetGold(-roleitem.item.price);
            // Bought items are equipped at once, so the shop refresh shows the equipped sprite.
            roleitem.buyed = true;
            PlayerInfo.playerinfo.EquipItem(roleitem);
            GameDataReader.SaveRoleInfo();
            MainMenuUIController._instance.shopmenu.UpdateInfo((int)type);
        }
        else
        {
            //反之则提示没有足够的金币
            CoinInadequate.ShowText(new Vector2(70,200));
        }
    }

    #endregion
}
