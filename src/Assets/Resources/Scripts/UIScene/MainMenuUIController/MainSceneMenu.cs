/// <summary>
/// The main scene's menu screens, from MainMenu to TimeRewardMenu.
/// </summary>
public enum MainSceneMenu
{
    MainMenu, ChoseSceneMenu, GymMenu, CareerMenu, SettingMenu, ProfileMenu, DailyRewardMenu, ShopMenu, FightReadyMenu, AchievementMenu, TimeRewardMenu
}
