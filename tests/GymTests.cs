/*
 * Drives the gym screen of a newly created character and checks gold, attributes, training and
 * skills. It checks them on screen and again after a second boot on the same save folder reads the
 * saved data back. Each test opens the gym on a tab through OpenGym, calls the menu's click
 * handlers directly, runs frames so tweens and timers advance, and reads the shared static player
 * record. Game.NoErrors is called before each reboot because Boot clears the error list.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The gym's attribute raises, timed training and skills, through the host's MainScene.
public class GymTests
{
    static GymMenu Gym => MainMenuUIController._instance.gymmenu;
    static RoleInfoClass Player => PlayerInfo.playerinfo;

    // A created character (so saves are read back) with the gym open on tab i.
    static string OpenGym(int tab)
    {
        // Created rather than a bare boot, so a role record exists to be saved and read back by
        // the later Game.Boot(save).
        string save = Game.Created();
        MainMenuUIController._instance.OnGymBtnClick();
        Game.Seconds(0.6f);
        Gym.OnBtnClick(tab);
        return save;
    }

    [Fact]
    public void PlusRaisesTheAttributeForItsCostUntilTheGoldRunsShort()
    {
        string save = OpenGym(1);
        // Tab 1 raises stamina: a new character starts at 60, and the next raise costs 300 gold.
        Assert.Equal("60%", Gym.AttributeText.text);
        Assert.Equal("300", Gym.costgoldtext.text);
        Gym.OnPlusBtnClick();
        Gym.OnPlusBtnClick();
        // Gold 1000 pays 300 then 400, leaving 300, and each raise adds one point, so 60 becomes
        // 62; the next cost shown is 500.
        Assert.Equal((62, 300), (Player.basestamina, Player.gold));
        Assert.Equal(new[] { "-300", "-400" }, Gym.subgoldeffects.Take(2).Select(e => e.text.text));
        Assert.Equal("62%", Gym.AttributeText.text);
        Assert.Equal("500", Gym.costgoldtext.text);
        var notice = CoinInadequate._instance.text;
        Assert.Equal(0f, notice.color.a);
        // With 300 gold against a 500 cost the press changes nothing except making the gold notice
        // opaque.
        Gym.OnPlusBtnClick();
        Assert.Equal((62, 300), (Player.basestamina, Player.gold));
        Assert.Equal(1f, notice.color.a);

        (Player.basehealth, Player.gold) = (99, 5000);
        Gym.OnBtnClick(2);
        Assert.Equal("4200", Gym.costgoldtext.text);
        Gym.OnPlusBtnClick();
        Gym.OnPlusBtnClick();
        // The first press pays 4200 (5000 → 800) and reaches 100; at that cap the cost reads "0"
        // and the second press spends nothing.
        Assert.Equal(("100%", "0", 100, 800), (Gym.AttributeText.text, Gym.costgoldtext.text, Player.basehealth, Player.gold));
        // The bar fills by tween, so time runs before its fill amount is read.
        Game.Seconds(0.4f);
        Assert.Equal(1f, Gym.AttributeBar.fillAmount);
        Game.NoErrors();

        Game.Boot(save);
        // Strength was never raised and stays at 60.
        Assert.Equal((60, 62, 100, 800), (Player.basestrength, Player.basestamina, Player.basehealth, Player.gold));
    }

    [Fact]
    public void TrainingRunsThirtyMinutesThenReceiveGivesPlusOne()
    {
        // These statics live for the whole process, so a training left running or unclaimed by an
        // earlier test would otherwise carry over.
        GameTimer.training = GameTimer.cangettraining = false;
        string save = OpenGym(3);
        var train = Gym.TrainMenu.GetComponentInChildren<TrainMneu>();
        train.OnStaminaTrainingClick();
        // Starting stamina training saves the running flag, 1800 s (thirty minutes) and type 1 to
        // PlayerPrefs.
        Assert.Equal((1, 1800, 1), (PlayerPrefs.GetInt("training"), PlayerPrefs.GetInt("trainingtimer"), PlayerPrefs.GetInt("TrainingType")));
        train.OnStrengthTrainingClick();
        // A second training is refused while one runs, so the type stays Stamina.
        Assert.Equal(TrainingType.Stamina, GameTimer.type);
        GameTimer.trainingtimer = 902; // 902 or 901 s left when the frame ends: 49.9% either way
        Game.Frames(1);
        Assert.Equal(("49.9%", Vector3.one), (train.staminaText.text, train.staminaFill.transform.localScale));
        // Two seconds left, so after 2.1 s the timer has ended and the stamina row offers RECEIVE.
        GameTimer.trainingtimer = 2;
        Game.Seconds(2.1f);
        Assert.True(GameTimer.cangettraining);
        Assert.Equal(("RECEIVE", Vector3.zero), (train.staminaText.text, train.staminaFill.transform.localScale));
        train.OnHealthTrainingClick();
        // Clicking another row while stamina waits to be received leaves health at 60.
        Assert.Equal(60, Player.basehealth);
        train.OnStaminaTrainingClick();
        // Clicking the trained row receives it: stamina goes from 60 to 61 and the receive flag
        // clears.
        Assert.Equal((61, false), (Player.basestamina, GameTimer.cangettraining));
        Assert.Equal(("STAMINA TRAINING", "STAMINA +1"), (train.staminaText.text, train.receivetraning.text.text));
        Game.NoErrors();

        Game.Boot(save);
        Assert.Equal((61, 0, 0), (Player.basestamina, PlayerPrefs.GetInt("training"), PlayerPrefs.GetInt("cangettraining")));
    }

    [Fact]
    public void ABoughtSkillGoesIntoEachSlotAndStaysAfterAReload()
    {
        string save = OpenGym(4);
        var change = Object.FindObjectOfType<GymMenuChangeSkill>();
        GymMenuSkillUI Row(int id) => change.skilluilist.First(r => r.id == id);
        // Skill 1001 starts in slot 1 and its row is hidden.
        Assert.False(Row(1001).gameObject.activeSelf);
        var row = Row(1003);
        Assert.Equal(("Second Wind", "800", Vector3.one), (row.NameText.text, row.Price.text, row.BuyBtn.localScale));
        row.OnBuyBtnClick();
        // Buying 1003 takes 800 of the 1000 gold and swaps its buy button for a select button.
        Assert.Equal((200, Vector3.one, Vector3.zero), (Player.gold, row.SelectBtn.localScale, row.BuyBtn.localScale));
        Row(1004).OnBuyBtnClick();
        // Skill 1004 is not bought with 200 gold left; the coin notice shows instead.
        Assert.Equal((200, false), (Player.gold, Row(1004).skill.got));
        Assert.Equal(1f, CoinInadequate._instance.text.color.a);

        row.OnSelectBtnClick();
        Game.Seconds(0.4f);
        // Selecting only marks the row; the slots keep their old names until a slot button is
        // pressed.
        Assert.Equal(("Power Up", "Triple Combo"), (change.Skill1Name.text, change.Skill2Name.text));
        // Slot 1 takes the selected skill: the picker closes, 1003's row is hidden, and 1001, now
        // out of its slot, is listed again.
        change.SkillBtnClick();
        Game.Seconds(0.4f);
        Assert.Equal(Vector3.zero, change.transform.localScale);
        Assert.False(row.gameObject.activeSelf);
        Assert.True(Row(1001).gameObject.activeSelf);
        Row(1001).OnSelectBtnClick();
        // Skill 1001 goes into slot 2, so the reload sees the two swapped.
        change.Skill2BtnClick();
        Game.NoErrors();

        Game.Boot(save);
        Assert.Equal((1003, 1001, 200), (Player.skill1id, Player.skill2id, Player.gold));
        Assert.Contains(Player.skilllist, s => s.id == 1003);
    }
}
