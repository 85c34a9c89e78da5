/*
 * Builds the main menu scene in code: its lights, a player model whose body material and hair the
 * create and shop screens share, and a Canvas that holds every menu screen. Parts fills any null
 * public UI or transform field of a component with its own child object, so most screens need only
 * their arrays, sprites and prefabs set by hand. Menu adds a background Image and hides the screen
 * at scale 0 before calling Parts. Rows reads an XML text asset, so the skill list, the shop items
 * of each type and the rank rows get one entry per row. Because Parts fills only nulls, any field
 * set by hand before Parts is left as it is.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    // Gives each null public UI or transform field (Text, Image, Button, RectTransform...) a child object of its own.
    static T Parts<T>(T c) where T : Component
    {
        // A field is filled only if it is still null, its type is a Component, and that type is
        // either in UnityEngine.UI or is some kind of Transform. For example, a null Text field
        // GoldText gets a child named "GoldText" that carries a Text; arrays and lists are not
        // Component types, so they are skipped.
        foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            if (f.GetValue(c) == null && typeof(Component).IsAssignableFrom(f.FieldType) && (f.FieldType.Namespace == "UnityEngine.UI" || typeof(Transform).IsAssignableFrom(f.FieldType)))
            {
                GameObject go = Go(f.Name, c.transform);
                // A Transform field takes the child's own transform instead of an added component,
                // because every GameObject already has one.
                f.SetValue(c, typeof(Transform).IsAssignableFrom(f.FieldType) ? go.transform : go.AddComponent(f.FieldType));
            }
        return c;
    }

    // A screen hidden at scale 0 with its own background Image, as the main scene's menus are.
    static T Menu<T>(Component parent, string name) where T : Component
    {
        // This overload parents the new menu under the parent component's transform.
        T menu = Make<T>(parent, name);
        menu.gameObject.AddComponent<Image>();
        menu.transform.localScale = Vector3.zero;
        return Parts(menu);
    }

    /// <summary>
    /// Returns only the direct children of the document root, one per data row.
    /// </summary>
    static IEnumerable<XElement> Rows(string file) => XDocument.Parse(Xml(file).text).Root.Elements();

    static void MainScene()
    {
        Make<Camera>("Main Camera").gameObject.tag = "MainCamera";
        var scene = Make<MainSceneController>("MainSceneController");
        scene.HighLight = Make<Light>("HighLight").gameObject;
        // LowLight starts inactive, while the other lights start active.
        scene.LowLight = Make<Light>("LowLight", null, false).gameObject;
        scene.ShopLight = Make<Light>("ShopLight").gameObject;
        scene.arearlight = Make<Light>("AreaLight").gameObject;
        Make<GameSetting>("GameSetting");
        var role = Make<UpdateRoleTexture>("Player");
        scene.Player = role.transform;
        // This one Material is also given to the create menu below as its bodymaterial.
        role.playerbodymaterial = new Material();
        role.playerhairgos = new[] { Go("Hair1", role.transform), Go("Hair2", role.transform) };
        role.enemyhairgos = new[] { Go("EnemyHair1", role.transform), Go("EnemyHair2", role.transform) };

        var ui = Go("Canvas").transform;
        var hub = Make<MainMenuUIController>(ui, "MainMenuUIController");
        // The main menu starts inactive, and Parts gives it the texts, Logo and button transforms
        // used in the next lines.
        var main = hub.mainmenu = Parts(Make<MainMenu>("MainMenu", ui, false));
        main.GoldText.text = main.CashText.text = "0";
        hub.MainMenuTrans = (RectTransform)main.transform;
        hub.LOGOTrans = main.Logo;
        hub.QuickPlayTrans = main.QuickBtn;
        hub.GymTrans = main.GymBtn;
        hub.CareerTrans = main.CareerBtn;
        hub.ProfileTrans = main.ProfileBtn;
        hub.ShopTrans = main.Shop;
        // A Cursor child goes under each of four buttons in the order Gym, Career, Profile, Shop;
        // QuickBtn gets none.
        hub.BtnSelectCuror = new[] { main.GymBtn, main.CareerBtn, main.ProfileBtn, main.Shop }.Select(b => Go("Cursor", b).transform).ToArray();
        // Menu hides the screen, and the rect that Parts created is hidden too.
        Menu<AskTutorialsMenu>(ui, "AskTutorialsMenu").rect.localScale = Vector3.zero;

        var create = hub.createmenu = Parts(Make<CreateRoleMenu>("CreateRoleMenu", ui, false));
        create.countrybtns = Many<Image>(12, "Country", create.transform);
        create.bodymaterial = role.playerbodymaterial;
        hub.exitmenu = Parts(Make<ExitMenu>("ExitMenu", ui, false));

        var gym = hub.gymmenu = Menu<GymMenu>(ui, "GymMenu");
        gym.BtnImages = Many<Image>(5, "Tab", gym.transform);
        gym.SelectSprites = Blanks<Sprite>(5).ToArray();
        gym.UnSelectSprites = Blanks<Sprite>(5).ToArray();
        gym.SelectSprites_cn = Blanks<Sprite>(5).ToArray();
        gym.UnSelectSprites_cn = Blanks<Sprite>(5).ToArray();
        gym.subgoldeffects = Many<SubGoldUIEffect>(3, "SubGold", gym.transform).Select(Parts).ToList();
        // gym.TrainMenu was created by Parts inside Menu<GymMenu>, so it already exists here to
        // parent the train screens.
        Parts(Make<TrainMneu>(gym.TrainMenu, "TrainMneu"));
        Menu<ReceiveTraining>(gym.TrainMenu, "ReceiveTraining");
        var change = Menu<GymMenuChangeSkill>(gym, "GymMenuChangeSkill");
        // Makes one GymMenuSkillUI per SkillInfoXml row under gym.skillcontent and sets its id
        // before Parts; the int cast throws if a row has no id attribute.
        change.skilluilist = Rows("SkillInfoXml").Select(e =>
        {
            var row = Make<GymMenuSkillUI>(gym.skillcontent, "SkillUI");
            row.id = (int)e.Attribute("id");
            return Parts(row);
        }).ToList();

        var shop = hub.shopmenu = Menu<ShopMenu>(ui, "ShopMenu");
        shop.light_ = scene.ShopLight.GetComponent<Light>();
        // GetNames returns Hair, Tattoo, Glove, Shorts, Shoe in value order, so Contents[k] and
        // childcontents[k] belong to ItemType k.
        string[] types = Enum.GetNames(typeof(ItemType));
        shop.Contents = types.Select(t => Go(t, shop.transform).transform).ToArray();
        shop.childcontents = shop.Contents.Select(c => (RectTransform)Go("Content", c).transform).ToArray();
        shop.btnimages = Many<Image>(5, "Tab", shop.transform);
        shop.selectsprites = Blanks<Sprite>(5).ToArray();
        shop.unselectsprites = Blanks<Sprite>(5).ToArray();
        shop.selectsprites_cn = Blanks<Sprite>(5).ToArray();
        shop.unselectsprites_cn = Blanks<Sprite>(5).ToArray();
        // Items(k) keeps the rows whose type attribute matches name k; for example, k = 2 keeps
        // the "Glove" rows and puts them under childcontents[2]. A row with no type attribute
        // matches no k.
        ItemUI[] Items(int k) => Rows("ItemInfoXml").Where(e => (string)e.Attribute("type") == types[k]).Select(e =>
        {
            var item = Make<ItemUI>(shop.childcontents[k], "ItemUI");
            item.id = (int)e.Attribute("id");
            item.type = (ItemType)k;
            // GoldValueText sits under a BuyBtn child and is set before Parts, so Parts leaves it
            // alone.
            item.GoldValueText = Make<Text>("GoldValueText", Go("BuyBtn", item.transform).transform);
            return Parts(item);
        }).ToArray();
        shop.hairitemuis = Items(0);
        shop.tattooitemuis = Items(1);
        shop.gloveitemuis = Items(2);
        shop.shortsitemuis = Items(3);
        shop.shoeitemuis = Items(4);

        var daily = hub.dailymenu = Menu<DailyRewardMenu>(ui, "DailyRewardMenu");
        daily.btnimages = Many<Image>(7, "Day", daily.transform);
        // Each of the seven day images gets a Button and a "Signed" child, and the same index is
        // used across all three arrays.
        daily.getrewardbtns = daily.btnimages.Select(i => i.gameObject.AddComponent<Button>()).ToArray();
        daily.ifsign = daily.btnimages.Select(i => Go("Signed", i.transform).transform).ToArray();

        hub.settingmenu = Menu<SettingMenu>(ui, "SettingMenu");
        Menu<ChangeQualityConfirm>(ui, "ChangeQualityConfirm");
        scene.changequality = Menu<ChangeQuality>(ui, "ChangeQuality");
        Make<ShowFps>(ui, "ShowFps");

        var career = hub.careermenu = Menu<CareerMenu>(ui, "CareerMenu");
        hub.CarrerMenuTrans = (RectTransform)career.transform;
        career.levelsprites = Blanks<Sprite>(4).ToArray();
        career.NewsSprites = Blanks<Sprite>(2).ToArray();
        career.MatchSprites = Blanks<Sprite>(2).ToArray();
        career.DataSprites = Blanks<Sprite>(2).ToArray();
        career.RankSprites = Blanks<Sprite>(2).ToArray();
        career.btn_select_cn = Blanks<Sprite>(4);
        career.btn_unselect_cn = Blanks<Sprite>(4);
        // DataStatsMenu was filled in by Parts inside Menu<CareerMenu>, so the eleven labels have
        // a parent; AskAdsGo and AskAds below come from Parts in the same way.
        career.profiletext = Many<Text>(11, "Label", career.DataStatsMenu).ToList();
        career.AskAdsGo.gameObject.SetActive(false);
        career.AskAds.localScale = Vector3.zero;
        career.newsui_prefab = Parts(Prefab<NewsUI>("NewsUI")).gameObject;
        career.matchui_prefab = Parts(Prefab<MatchStatsUI>("MatchStatsUI")).gameObject;
        Menu<ShowCareerRewardMenu>(career, "ShowCareerRewardMenu");
        var rank = Parts(Make<RankMenu>(career.RankMenu, "Rank"));
        // tier is the size of the largest group of RoleInfoXml rows that share a level attribute;
        // levels with 5, 8 and 6 rows give 8 RoleRankUI rows.
        int tier = Rows("RoleInfoXml").GroupBy(e => (string)e.Attribute("level")).Max(g => g.Count());
        rank.roleuilist = Many<RoleRankUI>(tier, "RoleRankUI", rank.transform).Select(Parts).ToList();

        var ready = hub.fightreadtmenu = Menu<FightReadyMenu>(ui, "FightReadyMenu");
        ready.ButCountBtns = new[] { Go("AddBattery", ready.transform), Go("AddHealPack", ready.transform) };
        ready.LevelUpBtns = Many<Text>(2, "LevelUp", ready.transform);
        // The skill prefab's buybtn and Price are set by hand before Parts fills the rest.
        var skill = Prefab<SkillUI>("SkillUI");
        skill.buybtn = Go("buybtn", skill.transform).transform;
        skill.Price = Make<Text>("Price", skill.buybtn);
        Menu<SelectSkillMenu>(ready, "SelectSkillMenu").skillui_prefab = Parts(skill).gameObject;

        var achievements = hub.achievementmenu = Menu<AchievementMenu>(ui, "AchievementMenu");
        achievements.achivement_prefab = Parts(Prefab<AchievementUI>("AchievementUI")).gameObject;

        var chose = hub.chosescenemenu = Menu<ChoseSceneMenu>(ui, "ChoseSceneMenu");
        Make<Image>(chose, "Continue");
        chose.toggles = Many<Toggle>(2, "Toggle", chose.transform);
        // ChooseMenuContent gets the same two toggles as the menu, in a list.
        Make<ChooseMenuContent>(chose, "ChooseMenuContent").togglelist = chose.toggles.ToList();

        var profile = hub.profilemenu = Menu<ProfileMenu>(ui, "ProfileMenu");
        profile.datalist = Many<Text>(10, "Label", profile.transform).ToList();
        hub.ProfileMenuTexts = Many<Text>(11, "Value", profile.transform);
        hub.profile_country_image = Make<Image>(profile, "Flag");

        var time = hub.timerewardmenu = Menu<TimeReward>(ui, "TimeReward");
        Make<DOTweenAnimation>(time, "Timer").id = "TimerRewardShake";
        time.rewardrextscrolllist = Many<RewardTextScroll>(3, "Reel", time.transform).ToList();
        foreach (RewardTextScroll reel in time.rewardrextscrolllist)
        {
            reel.golduis = Enumerable.Range(0, 3).Select(i => (RectTransform)Go("Gold" + i, reel.transform).transform).ToArray();
            // The three gold rows of a reel are stacked 160 apart, at y = -80, -240 and -400.
            for (int i = 0; i < 3; i++) reel.golduis[i].anchoredPosition = new Vector2(0, -80 - 160 * i);
            // Each gold row carries a BitmapNumber, which gets ten blank digit sprites below.
            reel.bitmapnumbers = reel.golduis.Select(g => Parts(g.gameObject.AddComponent<BitmapNumber>())).ToArray();
            foreach (BitmapNumber n in reel.bitmapnumbers) n.NumberSprite = Blanks<Sprite>(10).ToArray();
        }
        var rod = Make<PullRod>(time, "PullRod");
        rod.Father = time.transform;
        rod.root = ui;
        rod.rewardscrolllist = time.rewardrextscrolllist;
        Parts(rod);
        // Parts(hub) runs after all the menus are assigned, so it fills only the hub fields that
        // the lines above left null.
        Parts(hub);

        // rewardmenu exists only after Parts has run inside Menu, and it is hidden separately from
        // the screen.
        Menu<GetRewardMenu>(ui, "GetRewardMenu").rewardmenu.localScale = Vector3.zero;
        var coins = Make<AddGoldTween>(ui, "AddGoldTween");
        coins.GoldsRect = Enumerable.Range(0, 10).Select(i => (RectTransform)Go("Gold" + i, coins.transform).transform).ToList();
        foreach (RectTransform coin in coins.GoldsRect) coin.localScale = Vector3.zero;
        Parts(Make<CoinInadequate>(ui, "CoinInadequate"));
        // thisrect comes from Parts, and the dialog is then hidden at scale 0 at position (200,
        // -104).
        var toast = Parts(Make<AchievementDialog>(ui, "AchievementDialog")).thisrect;
        toast.localScale = Vector3.zero;
        toast.anchoredPosition = new Vector2(200, -104);
    }
}
