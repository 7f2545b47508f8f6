using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using TMPro;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// The stand-in's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One short test a job of the game, then the rules that the jobs rest on; all through the example's scenes and commands.
public class GameTests
{
    StringWriter output = new StringWriter();
    string screen = "";

    public GameTests()
    {
        Console.SetOut(output);
        Program.Start();
    }

    // Runs the typed commands and keeps what they printed, ending with the screen.
    void Play(params string[] commands)
    {
        output.GetStringBuilder().Clear();
        foreach (string command in commands)
            Program.Do(command);
        Look();
    }

    void Look()
    {
        Program.Show();
        screen = output.ToString();
    }

    void Until(Func<bool> done)
    {
        // At most 6000 frames of 0.017 s, about 102 s of game time, so a condition that never
        // holds ends the wait instead of hanging.
        for (int i = 0; i < 6000 && !done(); i++)
            Program.Do("wait 0.017");
        Look();
    }

    // Every 20 kills give a level: as many reward calls as the kills make, then a frame.
    void LevelUp(int levels)
    {
        // Each batch of 20 rewards is followed by a frame, so Update counts the level before
        // level_up_need reaches 40, where dividing by 20 no longer gives 1.
        for (int i = 0; i < levels; i++)
        {
            for (int kill = 0; kill < 20; kill++)
                UI.def_set_jifen(0);
            Program.Do("wait 0.017");
        }
    }

    /// <summary>
    /// Takes the last line starting with two spaces, the key and ": ", and returns the rest: "
    /// hearts: 3" gives "3". Gives null when no such line was printed.
    /// </summary>
    string Shown(string key) => screen.Split('\n').LastOrDefault(l => l.StartsWith("  " + key + ": "))?.Substring(key.Length + 4);
    bool Heard(string sound) => screen.Contains("sound: " + sound);
    string Scene => SceneManager.GetActiveScene().name;
    static gameUIControl UI => gameUIControl.Instance;
    static GameObject Panel(string name) => Scenes.panels.First(p => p.name == name);
    static enemy_run[] Enemies() => Object.FindObjectsOfType<enemy_run>();
    /// <summary>
    /// 1.4 s covers the 1.3 s delay before the battle scene loads.
    /// </summary>
    void ToBattle() => Play("click def_startGame", "wait 1.4");
    /// <summary>
    /// A further 5.2 s lets the countdown end and the first enemy appear.
    /// </summary>
    void ToWave() => Play("click def_startGame", "wait 1.4", "wait 5.2");

    [Fact]
    public void StartUpStopsTheSplashScreenAndRunsHome()
    {
        Play();
        Assert.True(SplashScreen.isFinished);
        Assert.Equal("Home", Scene);
        Assert.True(AudioManager.Instance != null);
        Assert.Equal("", Shown("open"));
    }

    [Fact]
    public void HomeShowsHelpAndStartsTheGameOnce()
    {
        Play("click deg_showTip");
        Assert.Equal("tip", Shown("open"));
        Play("click deg_hideTip");
        Assert.Equal("", Shown("open"));

        float gunX = GameObject.Find("gun").transform.position.x;
        Play("click def_startGame", "click def_startGame", "wait 1.2");
        Assert.Equal("bot isGo, gun isGo, mag isGo, dun isGo", Shown("animations"));
        Assert.Single(Regex.Matches(screen, "sound: et_sd_garcher_die_02"));
        Assert.True(Heard("et_ob_ligntning_0"));
        Assert.True(GameObject.Find("gun").transform.position.x > gunX);
        Assert.Equal("Home", Scene);
        Play("wait 0.1");
        Assert.Equal("Game", Scene);
    }

    [Fact]
    public void BattleStartsWithItsCountsAndACountdownThatHoldsTheSlots()
    {
        ToBattle();
        // Read after a frame's redraw, so diamonds show the field's 150 rather than the text Start
        // writes.
        Assert.Equal(("", "0", "150", "3"), (Shown("open"), Shown("text_jifen"), Shown("text_zuanshi"), Shown("hearts")));
        Assert.Equal(("1", "1", "1"), (Shown("text_jianzhu_s"), Shown("text_jianzhu_ss"), Shown("text_jianzhu_sss")));
        Play("wait 1");
        Assert.Equal("3", Shown("countdown_3"));
        Assert.True(Heard("time_load_321"));
        // The countdown still holds the slots, so the button opens no panel.
        Play("wait 1", "click def_btn_07");
        Assert.Equal(("2", null, ""), (Shown("countdown_2"), Shown("countdown_3"), Shown("open")));
        Play("wait 3.1", "click def_btn_07");
        Assert.True(Heard("time_load_end"));
        Assert.Equal("dotip", Shown("open"));
    }

    [Fact]
    public void WavesBringEnumEnemiesOneEveryTimeSecondsAndTheNextAfterNoneIsLeft()
    {
        ToWave();
        Assert.StartsWith("enemy_lv1(Clone) hp 1 at (-11.", Shown("enemies"));
        Assert.Equal("1", Shown("guanka_text"));
        Assert.Equal("共坚持了 1 关", Panel("GameOvertip").GetComponentsInChildren<TextMeshProUGUI>()[0].text);
        Play("wait 0.5");
        Assert.Equal(2, Enemies().Length);
        Play("wait 1");
        Assert.Equal(2, Enemies().Length);

        Until(() => Enemies().Length == 0);
        Play("wait 5");
        Assert.Empty(Enemies());
        Play("wait 0.2");
        Assert.Single(Enemies());
        Assert.Equal("2", Shown("guanka_text"));

        // An enemy that falls before the next one comes doesn't start the wave over.
        Object.FindObjectsOfType<buildEnemyControl>()[0].time = 3;
        Play("click def_btn_01", "click def_buildPlayer");
        Until(() => Enemies().Length == 0);
        Until(() => Enemies().Length == 1);
        Assert.Equal("2", Shown("guanka_text"));
    }

    [Fact]
    public void EnemiesWalkThePathAndEachThatGetsThroughCostsAHeartUntilGameOver()
    {
        ToWave();
        enemy_run first = Enemies()[0];
        Assert.False(first.GetComponent<SpriteRenderer>().flipX);
        Until(() => first.transform.position.y <= -3);
        Play("wait 1");
        Assert.True(first.GetComponent<SpriteRenderer>().flipX);

        Until(() => first == null);
        Assert.Equal("2", Shown("hearts"));
        Until(() => Panel("GameOvertip").activeSelf);
        Assert.Equal(("0", "GameOvertip", 0f), (Shown("hearts"), Shown("open"), Time.timeScale));
    }

    [Fact]
    public void ATowerShootsAnEnemyInRangeAndTheKillPaysItsRewards()
    {
        ToWave();
        Play("click def_btn_23", "click def_buildPlayer");
        output.GetStringBuilder().Clear();
        MonoBehaviour tower = Object.FindObjectsOfType<MonoBehaviour>().First(b => b is gongShoot || b is nuShoot || b is magicShoot);
        bool shooting = false;
        MonoBehaviour shot = null;
        Until(() =>
        {
            shooting |= tower.GetComponent<Animator>().GetBool("isShoot");
            shot ??= Object.FindObjectsOfType<MonoBehaviour>().FirstOrDefault(b => b is bulletPre_dun || b is bulletPre_magic);
            return Enemies().Any(e => e.hp <= 0);
        });
        enemy_run dead = Enemies().First(e => e.hp <= 0);

        Assert.True(shooting);
        Assert.True(Heard(tower is gongShoot ? "et_sd_archer_shot_0" : tower is nuShoot ? "et_sd_crossbow_shot_0" : "et_sd_alchemist_hit_0"));
        Assert.True(dead.GetComponent<Animator>().GetBool("isDie"));
        // 150, less 50 for the tower, plus the kill's diamonds; one point for the kill.
        Assert.Equal(("1", "105"), (Shown("text_jifen"), Shown("text_zuanshi")));
        Play("wait 1");
        Assert.True(dead == null);
        Assert.True(shot == null);
    }

    [Fact]
    public void ASlotOpensTheActionPanelByButtonOrTapUnlessDiamondsOrAPanelSayNo()
    {
        ToWave();
        Play("tap Player_Point_7");
        Assert.Equal("dotip", Shown("open"));
        Assert.Contains("点击位置：Player_Point_7", screen);
        Assert.Equal(Color.white, GameObject.Find("Player_Point_7").GetComponent<SpriteRenderer>().color);
        Play("tap Player_Point_8", "click def_hideDoTip", "click def_showExitTip", "tap Player_Point_8");
        Assert.DoesNotContain("点击位置", screen);
        Assert.Equal("Exittip", Shown("open"));

        // Three builds spend all 150 diamonds, leaving too few for the fourth slot.
        Play("click def_hideExitTip", "click def_btn_44", "click def_buildPlayer", "click def_btn_43", "click def_buildPlayer",
            "click def_btn_42", "click def_buildPlayer", "click def_btn_41");
        Assert.Equal(("toastTip", "钻石不足50,无法创建"), (Shown("open"), Shown("content")));
    }

    [Fact]
    public void BuildPutsALevelOneTowerOnTheSlotForFiftyDiamonds()
    {
        ToWave();
        Play("click def_btn_07", "click def_buildPlayer");
        Assert.Matches(@"^slot 7 (gong|nu|magic)_lv1\(Clone\)$", Shown("towers"));
        Assert.Equal(("100", ""), (Shown("text_zuanshi"), Shown("open")));
        Play("click def_btn_07", "click def_buildPlayer");
        Assert.Equal(("100", "该位置已有角色存在"), (Shown("text_zuanshi"), Shown("content")));
    }

    [Fact]
    public void RecycleRemovesTheTowerAndGivesBackHalf()
    {
        ToWave();
        Play("click def_btn_07", "click def_buildPlayer", "click def_btn_07", "click def_destroyPlayer");
        // 150 − 50 for the build + 25 refund = 125.
        Assert.Equal(("", "125", ""), (Shown("towers"), Shown("text_zuanshi"), Shown("open")));
        Play("click def_btn_08", "click def_destroyPlayer");
        Assert.Equal(("125", "该位置没角色，无法回收"), (Shown("text_zuanshi"), Shown("content")));
    }

    [Fact]
    public void MergeTurnsTwoTowersOfALevelIntoOneOfTheNext()
    {
        ToWave();
        Play("click def_btn_07", "click def_buildPlayer", "click def_btn_08", "click def_buildPlayer", "click def_btn_07", "click def_hechengPlayer");
        Assert.Matches(@"^slot 7 (gong|nu|magic)_lv2\(Clone\)$", Shown("towers"));
        Assert.True(Heard("et_unit_produce_0"));
        // One merge effect for each consumed tower.
        Assert.Equal(2, Object.FindObjectsOfType<LvupAnimDestroy>().Length);
        Play("wait 1.1");
        Assert.Empty(Object.FindObjectsOfType<LvupAnimDestroy>());
    }

    [Fact]
    public void BuildingUpgradeCostsPointsByItsLevel()
    {
        ToBattle();
        Play("click def_jainzhu_s_lv_up");
        Assert.Equal(("lv_up_jianzhu_Tip", "6"), (Shown("open"), Shown("text_lv_up_tip")));
        Play("click def_jianzhu_lv_up_sure");
        Assert.Equal(("toastTip", "材料不足6,无法升级", "1"), (Shown("open"), Shown("content"), Shown("text_jianzhu_s")));

        UI.def_set_jifen(6);
        // The wait lets the 1.2 s refusal toast close, so the open-panel list can end empty.
        Play("wait 1.3", "click def_jainzhu_ss_lv_up", "click def_jianzhu_lv_up_sure");
        Assert.Equal(("2", "0", ""), (Shown("text_jianzhu_ss"), Shown("text_jifen"), Shown("open")));
        Assert.True(Heard("lv_up_0"));
        Play("click def_jainzhu_ss_lv_up");
        // Level 2 costs 2 × (2 + 5) = 14.
        Assert.Equal("14", Shown("text_lv_up_tip"));
        Play("click def_hide_lv_up_tip");
        Assert.Equal("", Shown("open"));
    }

    [Fact]
    public void ExchangeTurnsFiftyDiamondsIntoAPoint()
    {
        ToBattle();
        Play("click def_show_change_zuanshi_to_jifen");
        Assert.Equal(("change_zuanshi_to_jifen_Tip", "50"), (Shown("open"), Shown("text_change_zuanshi_to_jifen")));
        Play("click def_change_JF_ZS");
        Assert.Equal(("100", "1", ""), (Shown("text_zuanshi"), Shown("text_jifen"), Shown("open")));
        Assert.True(Heard("lv_up_0"));
        // Three exchanges spend the 150 diamonds for 3 points; the fourth is refused.
        Play("click def_change_JF_ZS", "click def_change_JF_ZS", "click def_show_change_zuanshi_to_jifen", "click def_change_JF_ZS");
        Assert.Equal(("0", "3", "钻石不足50,无法兑换"), (Shown("text_zuanshi"), Shown("text_jifen"), Shown("content")));
        Play("click def_hide_change_zuanshi_to_jifen");
        Assert.Equal("toastTip", Shown("open"));
    }

    [Fact]
    public void SpeedSwitchesBetweenOneAndTwoAndAHalf()
    {
        ToBattle();
        Play("click def_change_one_two");
        Assert.Equal((2.5f, "x2"), (Time.timeScale, GameObject.Find("btn_double").GetComponent<Image>().sprite.name));
        Play("click def_change_one_two");
        Assert.Equal((1f, "x1"), (Time.timeScale, GameObject.Find("btn_double").GetComponent<Image>().sprite.name));
    }

    [Fact]
    public void EveryTwentyKillsGiveALevelAndPastSixtyTheGameIsWon()
    {
        ToBattle();
        // Nineteen rewards keep level 1; the twentieth gives level 2.
        for (int kill = 0; kill < 19; kill++)
            UI.def_set_jifen(1);
        Play("wait 0.1");
        Assert.Equal(1, UI.def_getlv());
        UI.def_set_jifen(1);
        Play("wait 0.1");
        Assert.Equal(2, UI.def_getlv());
        Assert.False(Panel("Wintip").activeSelf);

        // 59 more levels reach 61, past the limit of 60.
        LevelUp(59);
        Look();
        Assert.Equal(("Wintip", 0f), (Shown("open"), Time.timeScale));
    }

    [Fact]
    public void PanelsOpenAndCloseAndTheGameReloadsOrGoesHome()
    {
        ToBattle();
        Play("click def_showExitTip");
        Assert.Equal("Exittip", Shown("open"));
        Play("click def_hideExitTip", "click def_showGameOvertipTip");
        Assert.Equal(("GameOvertip", 0f), (Shown("open"), Time.timeScale));
        Play("click def_hideGameOvertipTip", "click def_showWintipTip");
        Assert.Equal(("Wintip", 0f), (Shown("open"), Time.timeScale));
        Play("click def_hideWintipTip");
        Assert.Equal(("", 1f), (Shown("open"), Time.timeScale));

        Play("click def_change_JF_ZS", "click def_reLoadGame");
        Assert.Equal(("Game", "150", "0"), (Scene, Shown("text_zuanshi"), Shown("text_jifen")));
        Play("click def_returnHome");
        Assert.Equal("Home", Scene);
    }

    [Fact]
    public void AToastHidesAfterItsTimeAndDropsASecondOne()
    {
        ToWave();
        // Recycling the empty slot shows a toast, so the merge refusal right after it is dropped.
        Play("click def_btn_07", "click def_destroyPlayer", "click def_hechengPlayer");
        Assert.Equal(("toastTip", "该位置没角色，无法回收"), (Shown("open"), Shown("content")));
        // The toast lasts 1.2 s: still up at 1.1, gone by 1.2.
        Play("wait 1.1");
        Assert.Equal("toastTip", Shown("open"));
        Play("wait 0.1");
        Assert.Equal("", Shown("open"));
        Play("click def_btn_07", "click def_hechengPlayer");
        Assert.Equal("请先创建角色再升级", Shown("content"));
    }

    [Fact]
    public void SoundsPlayByNameAndTheMusicPausesAndResumes()
    {
        Play("click PauseMusic");
        Assert.Contains("music off", screen);
        AudioManager.Instance.PlaySound("lv_up_01");
        Look();
        Assert.True(Heard("lv_up_01"));
        Play("click PlayMusic");
        Assert.Contains("music on", screen);
    }

    // The rules that the jobs rest on.

    [Fact]
    public void MergeIsRefusedOnAnEmptySlotWithNoPartnerAndAtLevelThree()
    {
        ToWave();
        Play("click def_btn_09", "click def_hechengPlayer");
        Assert.Equal("请先创建角色再升级", Shown("content"));
        Play("wait 1.3", "click def_btn_09", "click def_buildPlayer", "click def_btn_09", "click def_hechengPlayer");
        Assert.Equal("缺少同等级的角色", Shown("content"));

        UI.def_set_zuanshi(100);
        // Slots 9 and 10 merge into a level-2 tower at 9, and 11 and 12 into one at 11. Merging 9
        // with 11 then gives level 3 at 9, and slot 10 is left empty.
        Play("wait 1.3", "click def_btn_10", "click def_buildPlayer", "click def_btn_09", "click def_hechengPlayer",
            "click def_btn_11", "click def_buildPlayer", "click def_btn_12", "click def_buildPlayer", "click def_btn_11", "click def_hechengPlayer",
            "click def_btn_09", "click def_hechengPlayer", "click def_btn_10", "click def_hechengPlayer");
        Assert.Matches(@"^slot 9 (gong|nu|magic)_lv3\(Clone\)$", Shown("towers"));
        Assert.Equal("请先创建角色再升级", Shown("content"));
        Play("wait 1.3", "click def_btn_09", "click def_hechengPlayer");
        Assert.Equal("该位置角色已满级了", Shown("content"));
    }

    [Fact]
    public void EachBuildingLevelAboveOneAddsFivePercentToAHit()
    {
        ToBattle();
        LevelUp(15);
        // Twelve points pay for two first-level upgrades at 6 each.
        UI.def_set_jifen(12);
        Play("click def_jainzhu_s_lv_up", "click def_jianzhu_lv_up_sure", "click def_jainzhu_sss_lv_up", "click def_jianzhu_lv_up_sure",
            "wait 5.2", "click def_btn_23", "click def_buildPlayer");
        Until(() => Enemies().Any(e => e.hp < 3));
        Assert.Equal(3 - 1.1f, Enemies().First(e => e.hp < 3).hp, 4);
    }

    [Theory]
    [InlineData(16, "enemy_lv2")]
    [InlineData(31, "enemy_lv3")]
    [InlineData(51, "enemy_lv4")]
    [InlineData(6, "miniboss")]
    [InlineData(12, "boss")]
    public void AWaveBringsTheEnemiesOfItsLevel(int level, string enemy)
    {
        ToBattle();
        // Starting from level 1, level − 1 level-ups reach the wave's level.
        LevelUp(level - 1);
        Play("wait 5.2");
        Assert.StartsWith(enemy + "(Clone) ", Shown("enemies"));
    }
}
