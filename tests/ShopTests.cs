/*
 * Tests the main-menu shop on a created character: opening a tab, buying with gold, equipping
 * owned items, and previewing items that are not bought. Each effect is checked on the row
 * visuals, on the player's equipped and owned lists, and on the role's materials. Most tests then
 * reboot the save and check that purchases and equipment were kept and previews were not. Starting
 * gold is 1000 and the defaults 1001, 2001, 3001, 4001 and 5001 are equipped.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The shop, through the host's MainScene: tabs, rows, buying, equipping, previews; saved and read back.
public class ShopTests
{
    static MainMenuUIController Hub => MainMenuUIController._instance;
    static ShopMenu Shop => Hub.shopmenu;
    static UpdateRoleTexture Role => UpdateRoleTexture._instance;

    /// <summary>
    /// Includes inactive objects, so rows on hidden tabs are found too. Single makes a missing or
    /// duplicated id fail the test.
    /// </summary>
    static ItemUI Row(int id) => Object.FindObjectsOfType<ItemUI>(true).Single(r => r.id == id);
    static bool Equiped(int id) => PlayerInfo.playerinfo.GetEquipItemsId().Contains(id);
    static void Near(Vector3 a, Vector3 b) => Assert.True(Vector3.Distance(a, b) < 1e-4f, a + " " + b);
    /// <summary>
    /// Looks an item up across the five owned lists at once. An id found in none of them, or twice,
    /// fails.
    /// </summary>
    static RoleItemClass Owned(int id) => new[] { PlayerInfo.playerinfo.hairlist, PlayerInfo.playerinfo.tattoolist, PlayerInfo.playerinfo.glovelist,
        PlayerInfo.playerinfo.shortslist, PlayerInfo.playerinfo.shoelist }.SelectMany(l => l).Single(r => r.item.id == id);

    // A created character in the main menu with the shop open at tab i.
    static string Opened(int tab)
    {
        string save = Game.Created();
        Reopen(tab);
        return save;
    }

    /// <summary>
    /// The one-second wait lets the shop finish opening before rows and the camera are checked.
    /// </summary>
    static void Reopen(int tab)
    {
        Hub.OnShopBtnClick(tab);
        Game.Seconds(1f);
    }

    [Fact]
    public void TabsListTheirRowsAndMoveTheCameraToTheBodyPart()
    {
        Opened(2);
        Assert.Equal(MainSceneMenu.ShopMenu, MainMenuUIController.showingmenu);
        Assert.Equal(Vector3.one, Shop.transform.localScale);
        // Only the chosen tab's content is active. Tab 2 lists the glove rows, with ids 3xxx.
        for (int i = 0; i < 5; i++) Assert.Equal(i == 2, Shop.Contents[i].gameObject.activeSelf);
        Near(new Vector3(1.135f, 5.979f, 5.35f), Camera.main.transform.localPosition);
        Assert.Same(GameDataReader.item_icon_dict[3004], Row(3004).Icon.sprite);
        Assert.Same(Row(3001).EquipedSprite, Row(3001).BackImage.sprite);
        // An equipped default row shows the equipped background and hides its price. A row not
        // bought shows its price, here 800.
        Assert.False(Row(3001).GoldValueText.transform.parent.gameObject.activeSelf);
        Assert.Same(Row(3004).UnEquipedSprite, Row(3004).BackImage.sprite);
        Assert.Equal("800", Row(3004).GoldValueText.text);
        Assert.True(Row(3004).GoldValueText.transform.parent.gameObject.activeSelf);

        Shop.ShowContent(4);
        Game.Seconds(1f);
        Assert.True(Shop.Contents[4].gameObject.activeSelf);
        Assert.False(Shop.Contents[2].gameObject.activeSelf);
        // Each tab moves the camera to its own body part. Tab 4 lists the 5xxx rows.
        Near(new Vector3(-0.557f, 3.684f, 4.003f), Camera.main.transform.localPosition);
        Assert.Equal(1f, Shop.light_.intensity);
        Assert.Equal("1200", Row(5005).GoldValueText.text);
        Game.NoErrors();
    }

    [Fact]
    public void BuyingTakesTheGoldEquipsAndSavesTooLittleGoldChangesNothing()
    {
        string save = Opened(2);
        Row(3004).OnBuyBtnClick();
        // Buying at 800 leaves 1000 − 800 = 200, marks the glove bought, equips it in place of
        // 3001 and puts its texture on the glove material.
        Assert.Equal(200, PlayerInfo.playerinfo.gold);
        Assert.True(Owned(3004).buyed);
        Assert.True(Equiped(3004) && !Equiped(3001));
        Assert.Same(GameDataReader.glove_tex_dict[3004], Role.playerglovematerial.mainTexture);
        Assert.Same(Row(3004).EquipedSprite, Row(3004).BackImage.sprite);
        Assert.Same(Row(3001).UnEquipedSprite, Row(3001).BackImage.sprite);
        Assert.False(Row(3004).GoldValueText.transform.parent.gameObject.activeSelf);

        Row(3005).OnBuyBtnClick();
        // At 1200 with only 200 gold, the buy shows the not-enough-coins text at full alpha and
        // changes nothing else. After the shop closes, two seconds fade the text back to alpha 0.
        Assert.Equal(1f, CoinInadequate._instance.text.color.a);
        Assert.Equal(200, PlayerInfo.playerinfo.gold);
        Assert.False(Owned(3005).buyed);
        Assert.True(Equiped(3004) && !Equiped(3005));
        Hub.HideShop();
        Game.Seconds(2f);
        Assert.Equal(0f, CoinInadequate._instance.text.color.a);
        Assert.Equal("200", Hub.mainmenu.GoldText.text);
        Assert.Same(GameDataReader.glove_tex_dict[3004], Role.playerglovematerial.mainTexture);
        Game.NoErrors();

        Game.Boot(save);
        // Two frames after the boot let the role's textures be applied from the loaded save.
        Game.Frames(2);
        Assert.Equal(200, PlayerInfo.playerinfo.gold);
        Assert.True(Owned(3004).buyed && Equiped(3004));
        Assert.False(Owned(3005).buyed || Owned(3001).equiped);
        Assert.Same(GameDataReader.glove_tex_dict[3004], Role.playerglovematerial.mainTexture);
        Reopen(2);
        Assert.Same(Row(3004).EquipedSprite, Row(3004).BackImage.sprite);
        Assert.Equal("1200", Row(3005).GoldValueText.text);
        Game.NoErrors();
    }

    [Fact]
    public void EquippingABoughtItemKeepsOneEquippedPerTypeAndIsSaved()
    {
        string save = Opened(0);
        Row(1002).OnBuyBtnClick();
        Shop.ShowContent(2);
        Row(3002).OnBuyBtnClick();
        Row(3001).OnClick();
        // The two purchases cost 600 together. Clicking the bought default 3001 re-equips it, so
        // 3002 stays owned but unequipped, with only one glove equipped.
        Assert.Equal(400, PlayerInfo.playerinfo.gold);
        Assert.True(Equiped(1002) && Equiped(3001));
        Assert.False(Equiped(1001) || Equiped(3002));
        Assert.True(Owned(3002).buyed);
        Assert.Same(Row(3001).EquipedSprite, Row(3001).BackImage.sprite);
        Assert.Same(Row(3002).UnEquipedSprite, Row(3002).BackImage.sprite);
        Game.NoErrors();

        Game.Boot(save);
        Game.Frames(2);
        // The equipped ids come back in type order, one per type, with the bought hair 1002 in
        // place of 1001.
        Assert.Equal(new[] { 1002, 2001, 3001, 4001, 5001 }, PlayerInfo.playerinfo.GetEquipItemsId());
        Assert.True(Owned(1002).buyed && Owned(3002).buyed);
        Assert.Same(GameDataReader.hair_tex_dict[1002], Role.playerhair1material.mainTexture);
        Game.NoErrors();
    }

    [Fact]
    public void PreviewsOfItemsNotBoughtAreUndoneOnClose()
    {
        string save = Opened(0);
        // Clicking a row that is not bought only previews it. Hair 1005 uses the second hair
        // object and material, and tattoo 2003 turns the tattoo alpha up, while gold and the
        // equipped list stay as they were.
        Row(1005).OnClick();
        Assert.True(Role.playerhairgos[1].activeSelf);
        Assert.False(Role.playerhairgos[0].activeSelf);
        Assert.Same(GameDataReader.hair_tex_dict[1005], Role.playerhair2material.mainTexture);
        Shop.ShowContent(1);
        Row(2003).OnClick();
        Assert.Equal(1f, Role.playertattoomaterial.color.a);
        Assert.Equal(1000, PlayerInfo.playerinfo.gold);
        Assert.False(Equiped(1005) || Equiped(2003));

        Hub.HideShop();
        Game.Seconds(1f);
        Assert.Equal(Vector3.zero, Shop.transform.localScale);
        // Closing the shop undoes the previews: the first hair object shows the default texture,
        // the tattoo goes clear, and the camera returns to its main-menu position.
        Assert.True(Role.playerhairgos[0].activeSelf);
        Assert.False(Role.playerhairgos[1].activeSelf);
        Assert.Same(GameDataReader.hair_tex_dict[1001], Role.playerhair1material.mainTexture);
        Assert.Equal(0f, Role.playertattoomaterial.color.a);
        Near(new Vector3(-0.1761304f, 6.255557f, 5.865289f), Camera.main.transform.localPosition);
        Game.NoErrors();

        Game.Boot(save);
        Game.Frames(2);
        Assert.Equal(new[] { 1001, 2001, 3001, 4001, 5001 }, PlayerInfo.playerinfo.GetEquipItemsId());
        Assert.False(Owned(1005).buyed || Owned(2003).buyed);
        Game.NoErrors();
    }
}
