/*
 * Drives the settings menu, the quality confirm dialog, the low-quality prompt, the FPS counter
 * and the pause menu through the Game and Engine test helpers. Most tests boot from a save, change
 * values through the menu handlers, then boot the same save again to check what was read back. A
 * slider's value is set first, and then the menu's OnValueChanged is called with that slider's
 * index: 1 round number, 2 round time, 3 music, 4 sound, 5 quality. Each test ends with
 * Game.NoErrors.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Settings saved and read back, quality changes reloading LoadScene, the pause menu's volumes.
public class SettingsTests
{
    static MainMenuUIController Hub => MainMenuUIController._instance;
    static AudioSource Music => BgmAudioController._instance.bgmaudiosource;
    static AudioSource Sound => SoundEffectAudioController._instance.audiosource;

    /// <summary>
    /// Lets one frame run with mouse button 0 reported as released, for the checks that come after
    /// a slider drag ends.
    /// </summary>
    static void Release()
    {
        Input.buttonsUp.Add(0);
        Game.Frames(1);
    }

    [Fact]
    public void SettingsAreSavedAndReadBackOnTheNextStart()
    {
        string save = Game.NewSave();
        Game.Boot(save);
        // A fresh save starts at half music and sound volume, 3 rounds and round time 1, and the
        // audio sources already carry those volumes.
        Assert.Equal((0.5f, 0.5f, 3, 1), (GameSetting.musicvolume, GameSetting.soundvolume, GameSetting.roundnumber, GameSetting.roundtime));
        Assert.Equal((0.5f, 0.5f), (Music.volume, Sound.volume));
        Hub.OnSettingBtnClick();
        Game.Seconds(0.5f);
        var menu = Hub.settingmenu;
        // The quality slider reads 2 on a fresh save, which the quality test expects to be
        // SelectQuality.Middle.
        Assert.Equal((0.5f, 0.5f, 3f, 1f, 2f), (menu.musicslider.value, menu.soundslider.value, menu.roundnumberslider.value, menu.roundtimeslider.value, menu.qualityslider.value));
        menu.musicslider.value = 0.2f;
        menu.OnValueChanged(3);
        Assert.Equal(0.2f, Music.volume);
        Release();
        // Checked only after Release, so the stored music volume is read once the drag has ended.
        Assert.Equal(0.2f, PlayerPrefs.GetFloat("musicvolume"));
        menu.soundslider.value = 0.9f;
        menu.OnValueChanged(4);
        Assert.Equal((0.2f, 0.9f), (Music.volume, Sound.volume));
        menu.roundnumberslider.value = 5.1f;
        menu.OnValueChanged(1);
        menu.roundtimeslider.value = 2.7f;
        menu.OnValueChanged(2);
        // The expected values show the handler raising each slider to a whole number: 5.1 becomes
        // 6 and 2.7 becomes 3, and those are what the reboot reads back.
        Assert.Equal((6f, 3f), (menu.roundnumberslider.value, menu.roundtimeslider.value));
        menu.OnBackBtnClick();

        (GameSetting.musicvolume, GameSetting.soundvolume, GameSetting.roundnumber, GameSetting.roundtime) = (1, 1, 0, 0);
        // The statics were overwritten just before this boot, so the values asserted next can only
        // come from the save.
        Game.Boot(save);
        Assert.Equal((0.2f, 0.9f, 6, 3), (GameSetting.musicvolume, GameSetting.soundvolume, GameSetting.roundnumber, GameSetting.roundtime));
        Assert.Equal((0.2f, 0.9f), (Music.volume, Sound.volume));
        Game.NoErrors();
    }

    [Fact]
    public void AQualityChangeIsConfirmedAndReloadsLoadSceneWithTheNewLevel()
    {
        string save = Game.NewSave();
        Game.Boot(save);
        Hub.OnSettingBtnClick();
        Game.Seconds(0.5f);
        var menu = Hub.settingmenu;
        // On this slider 2.8 leads to low quality: the dialog says low, and after reloading the
        // level is SelectQuality.Low and QualitySettings level 0.
        menu.qualityslider.value = 2.8f;
        menu.OnValueChanged(5);
        Release();
        var confirm = menu.changeQualityConfirm;
        // While the confirm dialog is open at full scale, the settings menu is deactivated.
        // Closing the dialog brings the menu back and keeps the old Middle level.
        Assert.False(menu.gameObject.activeSelf);
        Assert.Equal(Vector3.one, confirm.transform.localScale);
        Assert.Equal("Game will switch to low quality.", confirm.text.text);
        confirm.OnCloseBtnClick();
        Assert.True(menu.gameObject.activeSelf);
        Assert.Equal(SelectQuality.Middle, QualitySelect.selectQuality);

        Release();
        confirm.OnConfirmBtnClick();
        Game.Frames(1);
        // One frame after confirming, LoadScene is active. It then hands over to MainScene within
        // the limit of 3 given to Game.Until.
        Assert.Equal("LoadScene", Engine.activeScene);
        Game.Until(() => Engine.activeScene == "MainScene", 3);
        Assert.Equal(SelectQuality.Low, QualitySelect.selectQuality);
        Assert.Equal(0, QualitySettings.GetQualityLevel());
        Assert.All(QualitySelect.static_materials, m => Assert.Equal("Mobile/Diffuse", m.shader.name));
        Assert.All(QualitySelect.static_rolematerials, m => Assert.Equal("Mobile/Bumped Diffuse", m.shader.name));
        // One more frame lets MainSceneController choose which light to show for the new level.
        Game.Frames(1);
        var scene = Object.FindObjectsOfType<MainSceneController>().Single();
        Assert.Equal((false, true), (scene.HighLight.activeSelf, scene.LowLight.activeSelf));
        Game.NoErrors();
    }

    [Fact]
    public void TheLowQualityPromptReloadsLoadSceneWhoseButtonsSwapTheShaders()
    {
        Game.Boot();
        var prompt = Object.FindObjectsOfType<MainSceneController>().Single().changequality;
        prompt.Show();
        prompt.NoBtnClick();
        // Declining hides the prompt by scaling it to zero. Accepting stores selectQuality 2 and
        // switches to LoadScene.
        Assert.Equal(Vector3.zero, prompt.transform.localScale);
        prompt.Show();
        prompt.YesBtnClick();
        Game.Frames(1);
        Assert.Equal("LoadScene", Engine.activeScene);
        Assert.Equal(2, PlayerPrefs.GetInt("selectQuality"));

        var select = Object.FindObjectsOfType<QualitySelect>().Single();
        // In LoadScene the high button hides the selector, shows "Standard" and gives every listed
        // material the Standard shader before MainScene loads.
        select.OnHighBtnClick();
        Assert.Equal(Vector3.zero, select.transform.localScale);
        Assert.Equal("Standard", select.text.text);
        Assert.All(select.materials.Concat(select.rolematerials), m => Assert.Equal("Standard", m.shader.name));
        Game.Until(() => Engine.activeScene == "MainScene", 3);
        Assert.Equal(SelectQuality.High, QualitySelect.selectQuality);
        Assert.True(Object.FindObjectsOfType<MainSceneController>().Single().HighLight.activeSelf);

        MainSceneController.LoadFightScene(GameModelEnum.Normal);
        Game.Frames(2);
        var dressing = Object.FindObjectsOfType<QualityController>().Single();
        // In the fight scene, the objects meant for high quality are shown and the ones hidden on
        // high are off.
        Assert.Equal((true, false), (dressing.OnHighActive.activeSelf, dressing.OnHighHide.activeSelf));
        Game.NoErrors();
    }

    [Fact]
    public void ShowFpsShowsTheFrameRateAndFlagsFiveSlowSeconds()
    {
        Game.Boot();
        var fps = Object.FindObjectsOfType<ShowFps>().Single();
        Game.Seconds(1.5f);
        // At the default step, 1.5 seconds gives about 60 frames per second. The sixty 0.1 s steps
        // that follow are six seconds at 10 fps, which raise lowfps.
        Assert.InRange(int.Parse(fps.FPSText.text), 59, 61);
        for (int i = 0; i < 60; i++) Engine.Step(0.1f);
        Assert.InRange(int.Parse(fps.FPSText.text), 9, 11);
        Assert.True(ShowFps.lowfps);
        Game.Seconds(1.5f);
        // Another 1.5 seconds at normal speed clears the lowfps flag.
        Assert.False(ShowFps.lowfps);
        Game.NoErrors();
    }

    [Fact]
    public void ThePauseMenusSlidersSetAndSaveTheVolumes()
    {
        string save = Game.NewSave();
        Game.Boot(save);
        MainSceneController.LoadFightScene(GameModelEnum.Normal);
        Game.Frames(2);
        var pause = Object.FindObjectsOfType<PauseMenu>().Single();
        pause.Show();
        Assert.Equal((0.5f, 0.5f), (pause.musicSlider.value, pause.soundSlider.value));
        pause.musicSlider.value = 0.7f;
        pause.OnMusicValueChange();
        pause.soundSlider.value = 0.3f;
        pause.OnSoundValueChange();
        Assert.Equal((0.7f, 0.3f), (Music.volume, Sound.volume));

        // Restores normal time before rebooting, since the pause menu is still shown.
        Time.timeScale = 1;
        Game.Boot(save);
        Assert.Equal((0.7f, 0.3f), (GameSetting.musicvolume, GameSetting.soundvolume));
        Assert.Equal((0.7f, 0.3f), (Music.volume, Sound.volume));
        Game.NoErrors();
    }
}
