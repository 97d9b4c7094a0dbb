/*
 * Checks each game feature through Player.Command, with the same typed clicks a person would give,
 * against the scenes Player builds. Tests click handlers by name and advance the engine clock with
 * wait commands. They assert on fields, on shown texts, and on the JSON and prefs files in the
 * data folder. Seeded Random makes roll-dependent results repeatable. A second game from
 * Scenes.Game(false) is checked for what was saved.
 */
using System.IO;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>One short test for each feature of the game, through the scenes as the player builds them.</summary>
public class FeatureTests
{
    /// <summary>
    /// The returned text is dropped, so a refused or unknown command goes unnoticed until an
    /// assertion fails; InAppPurchases reads that text through Player.Command itself.
    /// </summary>
    static void Click(string command) { Player.Command(command); }

    [Fact]
    public void TitleScreen()
    {
        Scenes.NewFolder();
        Scenes.Load("01. LoginScene");
        J_LoginManager login = (J_LoginManager)Player.Script();
        Assert.True(login.audio[0].isPlaying);
        // Run rounds seconds to 60 fps frames: 3.4 s is 204 frames and 0.2 s is 12 more. The logo
        // must therefore hide after frame 204 and by frame 216.
        Click("wait 3.4");
        Assert.True(login.LoGo_panel.activeSelf);
        Click("wait 0.2");
        Assert.False(login.LoGo_panel.activeSelf);
    }

    [Fact]
    public void StartTheGame()
    {
        Scenes.NewFolder();
        Scenes.Load("01. LoginScene");
        J_LoginManager login = (J_LoginManager)Player.Script();
        Click("OnClicked_Start");
        Assert.True(login.audio[1].isPlaying);
        Assert.False(login.audio[0].isPlaying);
        // One second in, loading sits at the 0.9 progress Engine.LoadAsync sets. No GameManager
        // exists yet, because the scene switches only inside a Run frame with activation allowed.
        Click("wait 1");
        Assert.Equal(0.9f, login.loading_bar.fillAmount);
        Assert.Null(GameObject.Find("GameManager"));
        // Engine.Load replaces the object list, so after the switch LoginManager is gone and
        // Player.Script returns the game manager.
        Click("wait 1");
        J_GameManager game = Assert.IsType<J_GameManager>(Player.Script());
        Assert.True(game.tutorial_Panel.activeSelf);
        Assert.Null(GameObject.Find("LoginManager"));
    }

    [Fact]
    public void GameStartAndSaves()
    {
        Scenes.NewFolder();
        // Loading the game scene is expected to print all five save file names.
        string log = Scenes.Printed(() => Scenes.Load("02. GameScene"));
        J_GameManager game = (J_GameManager)Player.Script();
        foreach (string file in new[] { "Player", "UpgradeWeapone", "EquipWeapone", "DogamWeapone", "Jewerly" })
        {
            Assert.Contains(file + ".json", log);
        }
        Assert.True(game.Start_name_Sel_Obj.activeSelf);
        Assert.True(game.tutorial_Panel.activeSelf);

        // The type command must come first, since it fills the field that OnClicked_Name_Sel
        // reads.
        Click("type 하나");
        Click("OnClicked_Name_Sel");
        game.weapone_lv = 7;
        game.player_gold = 1234;
        // Both save functions are needed: weapone_lv is kept in UpgradeWeapone.json, apart from
        // the player data.
        game.Player_Save_Func();
        game.Upgrade_weapone_Save_Func();
        game = Scenes.Game(false);
        Assert.Equal("하나", game.player_name);
        Assert.Equal(7, game.weapone_lv);
        // Shown gold uses thousands separators, so 1234 appears as "1,234".
        Assert.Equal("1,234", game.player_gold_Text.text);
        Assert.False(game.Start_name_Sel_Obj.activeSelf);
    }

    [Fact]
    public void ChooseAName()
    {
        J_GameManager game = Scenes.Named();
        Assert.Equal(1, game.tutorial_num);
        Assert.Contains("하나", game.tutorial_Text.text);
        Assert.False(game.Start_name_Sel_Obj.activeSelf);
        foreach (string file in new[] { "Player", "UpgradeWeapone", "EquipWeapone", "DogamWeapone", "Jewerly" })
        {
            Assert.True(File.Exists(Application.persistentDataPath + file + ".json"));
        }
        game = Scenes.Game(false);
        Assert.Equal("하나", game.player_name);
        Assert.Equal(1, game.player_lv);
    }

    [Fact]
    public void Tutorial()
    {
        J_GameManager game = Scenes.Named();
        int gold = game.player_gold;
        Click("OnClicked_Tutorial_Ctrl");
        Click("OnClicked_Tutorial_Ctrl");
        Assert.Equal("빨간색 체크박스가 가리키는곳이 레벨과 이름, 경험치입니다.", game.tutorial_Text.text);
        Assert.True(game.tutorial_border_Obj[0].activeSelf);
        // By the step after 28, the 50,000 gold reward is paid and the flag is set. The panel
        // still needs one more click to close, and the reload confirms both results.
        while (game.tutorial_num <= 28)
        {
            Click("OnClicked_Tutorial_Ctrl");
        }
        Assert.Equal(gold + 50000, game.player_gold);
        Assert.True(game.player_tutorial_on);
        Click("OnClicked_Tutorial_Ctrl");
        Assert.True(game.tutorial_Panel.activeSelf);
        Click("OnClicked_Tutorial_Ctrl");
        Assert.False(game.tutorial_Panel.activeSelf);
        game = Scenes.Game(false);
        Assert.False(game.tutorial_Panel.activeSelf);
        Assert.Equal(gold + 50000, game.player_gold);
    }

    [Fact]
    public void ForgeUpgrade()
    {
        J_GameManager game = Scenes.Named();
        // Seed 10 fixes the rolls of both upgrades below.
        Random.InitState(10);
        Click("OnClicked_Upgrade");
        // The 400 gold cost is taken at the click, leaving 999,600 of 1,000,000. The 3-second wait
        // then lets the upgrade finish.
        Assert.Equal(1000000 - 400, game.player_gold);
        Click("wait 3");
        Assert.Equal(2, game.weapone_lv);
        Assert.Equal("success", Scenes.Forge(game));
        Assert.Equal("아이템 레벨 : 2", game.weapone_lv_Text.text);
        Assert.Contains("\"weapone_lv\":2", Scenes.Read("UpgradeWeapone.json"));

        // This roll gave a socket; the next success rolls none, so the weapon loses it.
        Assert.Equal(0, game.weapone_socket[0]);
        Click("OnClicked_Upgrade");
        Click("wait 3");
        Assert.Equal(3, game.weapone_lv);
        // -1 marks an empty socket.
        Assert.Equal(new[] { -1, -1, -1 }, game.weapone_socket);
    }

    [Fact]
    public void BrokenWeapon()
    {
        J_GameManager game = Scenes.Named();
        Scenes.Break(game);
        Assert.True(game.weapone_broken);
        // Each repair path starts from a freshly broken weapon. Retiring uses 76 of 1,000
        // restoration scrolls, and the free retire re-enables the upgrade button. Restarting
        // returns 76 iron and drops the weapon back to level 1.
        Click("OnClicked_Retire");
        Assert.False(game.weapone_broken);
        Assert.Equal(1000 - 76, game.player_bokgu);

        Scenes.Break(game);
        Click("OnClicked_Retire_free");
        Assert.False(game.weapone_broken);
        Assert.True(game.weapone_up_go_button_Obj.activeSelf);

        Scenes.Break(game);
        int iron = game.player_jaryo;
        Click("OnClicked_Restart");
        Assert.False(game.weapone_broken);
        Assert.Equal(iron + 76, game.player_jaryo);
        Assert.Equal(1, game.weapone_lv);
    }

    [Fact]
    public void SellTheForgeWeapon()
    {
        J_GameManager game = Scenes.Named();
        // Seed 1 yields a weapon priced 1,000; selling adds exactly that and restarts at level 1.
        Random.InitState(1);
        Click("OnClicked_Upgrade");
        Click("wait 3");
        Assert.Equal("1,000원", game.weapone_price_Text.text);
        int gold = game.player_gold;
        Click("OnClicked_Sell");
        Assert.Equal(gold + 1000, game.player_gold);
        Assert.Equal(1, game.weapone_lv);
    }

    [Fact]
    public void EquipTheForgeWeapon()
    {
        J_GameManager game = Scenes.Named();
        // Distinct hand-set values show each forge field copied into its equip_ field. The forge
        // weapon then restarts at level 1.
        game.weapone_lv = 12;
        game.weapone_grade = 3;
        game.weapone_att_max = 999;
        game.weapone_option_sel = new[] { 2, 7, 0, 0 };
        game.weapone_option_lv = new[] { 1, 3, 0, 0 };
        game.weapone_socket[0] = 0;
        Click("OnClicked_Equip");
        Assert.Equal(12, game.equip_weapone_lv);
        Assert.Equal(3, game.equip_weapone_grade);
        Assert.Equal(999, game.equip_weapone_att_max);
        Assert.Equal(7, game.equip_weapone_option_sel[1]);
        Assert.Equal(0, game.equip_weapone_socket[0]);
        Assert.Equal(1, game.weapone_lv);
        Assert.Equal("착용 중", game.equip_weapone_equip_Text.text);
        Assert.Contains("\"equip_weapone_lv\":12", Scenes.Read("EquipWeapone.json"));
    }

    [Fact]
    public void EquippedWeaponCare()
    {
        J_GameManager game = Scenes.Equipped(5);
        game.equip_weapone_grade = 1;
        game.OnGUI_equip_weapone();
        int iron = game.player_jaryo;
        // Raising grade 1 to 2 costs 15 iron and rolls a first option from 1 to 17, whose row then
        // shows.
        Click("OnClicked_Upgrade_grade");
        Assert.Equal(2, game.equip_weapone_grade);
        Assert.Equal(iron - 15, game.player_jaryo);
        Assert.InRange(game.equip_weapone_option_sel[0], 1, 17);
        Assert.True(game.equip_weapone_option_sel_Obj[0].activeSelf);

        // A reset uses 10 of the 1,000 re-option scrolls.
        Click("OnClicked_Option_Reset");
        Assert.Equal(1000 - 10, game.player_REoption);

        game.equip_weapone_nagu = 3;
        int gold = game.player_gold;
        // Repair costs 5,000 gold per missing point: from 3 with a maximum of 10, it would cost
        // 35,000. The reload shows the charge was saved.
        Click("OnClicked_Repair");
        Assert.Equal(game.equip_weapone_nagu_max, game.equip_weapone_nagu);
        Assert.Equal(gold - (game.equip_weapone_nagu_max - 3) * 5000, game.player_gold);
        Assert.Equal(game.player_gold, Scenes.Game(false).player_gold);
    }

    [Fact]
    public void CollectionBook()
    {
        J_GameManager game = Scenes.Equipped(5);
        int attack = game.equip_weapone_att_max;
        // Storing the level-5 weapon empties the slot and sets dogam_on[4], one below the level.
        // The check call and dogam_boksa_check below use 5.
        Click("OnClicked_Dogam_in");
        Assert.Equal(0, game.equip_weapone_lv);
        Assert.True(game.dogam_on[4]);
        Click("OnGUI_dogam_bool");
        Assert.Equal(1f, game.dogam_main_weapon_Img[4].color.r);
        Assert.Equal(0f, game.dogam_main_weapon_Img[3].color.r);

        Click("OnClicked_Dogam_check 5");
        Assert.Equal(5, game.dogam_weapone_lv);
        Assert.Equal(attack, game.dogam_weapone_att_max);

        // Taking the copy back costs 10 of the 10,000 cash and restores level and attack. The free
        // variant leaves cash alone.
        Click("OnClicked_Dogam_out");
        Assert.Equal(10000 - 10, game.player_cash);
        Assert.Equal(5, game.equip_weapone_lv);
        Assert.Equal(attack, game.equip_weapone_att_max);

        Click("OnClicked_Dogam_in");
        Click("OnClicked_Dogam_out_free");
        Assert.Equal(5, game.equip_weapone_lv);
        Assert.Equal(10000 - 10, game.player_cash);
        Assert.True(Scenes.Game(false).dogam_boksa_check[5]);
    }

    [Fact]
    public void JewelInventory()
    {
        J_GameManager game = Scenes.Named();
        // The number is the jewel's level, as 20 gives level 20 in Shop. A level-1 jewel of kind 1
        // to 5 lands in slot 0.
        Click("TEST_SHOT_Jewelry 1");
        Assert.InRange(game.item_sel[0], 1, 5);
        Assert.True(game.Item_chang_Img[0].gameObject.activeSelf);
        Click("OnClicked_item 0");
        Assert.NotEqual("", game.item_sel_name_Text.text);
        Assert.NotEqual("", game.item_sel_info_Text.text);
        Assert.Equal("등급:1", game.item_sel_lv_grade_Text.text);

        // Level 1 to 2 takes one of 10,000 material 0. Decomposing returns 20, giving 10,019, and
        // empties the slot.
        Click("OnClicked_Jewerly_Upgrade");
        Assert.Equal(2, game.item_option_lv[0]);
        Assert.Equal(10000 - 1, game.player_up_jaryo[0]);

        Click("OnClicked_Jewerly_decom");
        Assert.Equal(0, game.item_sel[0]);
        Assert.Equal(10000 - 1 + 20, game.player_up_jaryo[0]);
        Assert.False(game.Item_chang_Img[0].gameObject.activeSelf);
    }

    [Fact]
    public void WeaponSockets()
    {
        J_GameManager game = Scenes.Equipped(10);
        // The 50 cash price shows first. Once inserted, socket 0 holds 0, the no-jewel value,
        // instead of -1.
        Click("OnClicked_socket_plus_select");
        Assert.Equal("50", game.item_socket_on_price_Text.text);
        Click("OnClicked_item_socket_insert");
        Assert.Equal(0, game.equip_weapone_socket[0]);
        Assert.Equal(10000 - 50, game.player_cash);

        // Gold is set to 3,000,000 so the jewel's removal can be seen to cost 2,000,000, leaving
        // 1,000,000.
        game.player_gold = 3000000;
        Click("TEST_SHOT_Jewelry 1");
        int kind = game.item_sel[0];
        Click("OnClicked_item 0");
        Click("OnClicked_item_equip_button");
        Assert.True(game.item_equip_button_Obj[0].interactable);
        // Socketing moves the jewel's kind into socket 0 and clears inventory slot 0.
        Click("OnClicked_item_socket_in 0");
        Assert.Equal(kind, game.equip_weapone_socket[0]);
        Assert.Equal(0, game.item_sel[0]);

        Click("OnClicked_socket_select 0");
        Assert.Equal("등급:1", game.item_sel_lv_grade_Text.text);
        Click("OnClicked_Jewerly_socket_Upgrade");
        Assert.Equal(2, game.equip_weapone_socket_lv[0]);

        Click("OnClicked_Jewerly_Remove");
        Assert.Equal(1000000, game.player_gold);
        Assert.Equal(0, game.equip_weapone_socket[0]);
    }

    [Fact]
    public void GoblinBattle()
    {
        J_GameManager game = Scenes.Equipped(5);
        int durability = game.equip_weapone_nagu;
        int gold = game.player_gold;
        // Entry uses one of 1,000 tickets and one durability point, then starts a 3-second
        // countdown.
        Click("OnClicked_Goblin");
        Assert.Equal(999, game.player_ticket);
        Assert.Equal(durability - 1, game.equip_weapone_nagu);
        Assert.Equal("3", game.Timer_Text.text);
        Click("wait 8");
        // Damage is parsed without separators. By 15 s, at least that much gold is paid and the
        // selection UI is back.
        int damage = int.Parse(game.goblin_hit_point_Text.text.Replace(",", ""));
        Assert.True(damage > 0);
        Click("wait 7");
        Assert.True(game.player_gold >= gold + damage);
        Assert.True(game.Battle_sel_UI.activeSelf);
    }

    [Fact]
    public void WarpHoleDungeon()
    {
        J_GameManager game = Scenes.Equipped(10);
        Click("OnClicked_Warphole_button_setting");
        Assert.True(game.warphole_button[0].interactable);
        Assert.False(game.warphole_button[1].interactable);
        Click("OnClicked_warfhole_map_sel_right");
        Assert.True(game.warfhole_sel_map_Obj[1].activeSelf);
        Click("OnClicked_warfhole_map_sel_left");
        Assert.True(game.warfhole_sel_map_Obj[0].activeSelf);

        // With option 16 at power 50, MP must run above its maximum 5 s into map 1.
        game.equip_weapone_option_sel[0] = 16;
        game.equip_weapone_option_power[0] = 50;
        Click("OnClicked_WarpHole 1");
        Assert.Equal("1", game.monster_lv_Text.text);
        Click("wait 5");
        Assert.True(game.player_mp > game.player_mp_max);
        // The win unlocks level 2 and its button and adds 15 EXP to the 1 held.
        Click("wait 25");
        Assert.Equal(2, game.player_warphole_lv);
        Assert.Equal(1 + 15, game.player_exp);
        Assert.True(game.warphole_button[1].interactable);
        Assert.True(game.Battle_sel_UI.activeSelf);

        // Level 50 is the last: reaching it is saved, and further EXP keeps it there.
        game.player_lv = 49;
        game.player_exp_max = 240100;
        game.player_exp = 240099;
        Click("OnClicked_WarpHole 1");
        Click("wait 30");
        Assert.Contains("\"player_lv\":50", Scenes.Read("Player.json"));
        Click("OnClicked_WarpHole 1");
        Click("wait 30");
        Assert.Equal(50, game.player_lv);
    }

    [Fact]
    public void Tower()
    {
        J_GameManager game = Scenes.Equipped(10);
        Click("OnClicked_BattleTop");
        // The tower takes 3 tickets, leaving 997, and climbs at least one floor within 15 s.
        Assert.Equal(997, game.player_ticket);
        Click("wait 15");
        Assert.True(game.player_top_lv >= 2);
        string shown = game.Top_Lv_Text.text;
        Assert.Equal(game.player_top_lv + "층", shown);
        Click("Battle_UI_close");
        // The reloaded floor text must match the one shown at close, so the floor reached was
        // saved.
        Assert.Equal(shown, Scenes.Game(false).Top_Lv_Text.text);
    }

    [Fact]
    public void InBattle()
    {
        J_GameManager game = Scenes.Equipped(10);
        // Two of each potion means one use each leaves one. They are used 4 s in, after the
        // countdown.
        game.player_potion = new[] { 2, 2, 2 };
        Click("OnClicked_Goblin");
        Click("wait 4");
        game.player_hp = 100;
        game.player_mp = 0;
        Click("TEST_BATTLE_HP");
        Assert.Equal(game.player_hp_max_Result, game.player_hp);
        Click("TEST_BATTLE_MP");
        Assert.Equal(100, game.player_mp);
        Click("TEST_BATTLE_SPD");
        Assert.True(game.player_speed_up_Obj.activeSelf);
        Assert.Equal(new[] { 1, 1, 1 }, game.player_potion);

        // The bought flag is set by hand. The speed command sets Time.timeScale to 3, which
        // Engine.Run multiplies into every frame's step, and leaving the battle restores it to 1.
        game.player_3battle_on = true;
        Click("TEST_3BATTLE_SPEED");
        Assert.Equal(3, Time.timeScale);

        Click("OnClicked_battle_off");
        Assert.Equal(1, Time.timeScale);
        Assert.True(game.main_audio_sourse_obj[0].isPlaying);
        Assert.False(game.main_audio_sourse_obj[1].isPlaying);
        Assert.Equal("idle (loop)", Scenes.Forge(game));
        Click("Battle_UI_close");
        Assert.False(game.Battle_sel_UI.activeSelf);
    }

    [Fact]
    public void Shop()
    {
        J_GameManager game = Scenes.Named();
        Click("TEST_SHOT_GOLD 100");
        Click("TEST_SHOT_TICKET 10");
        Click("TEST_SHOT_BOKGU 1");
        Click("TEST_SHOT_OPTION 1");
        // This is called directly because Player.Command refuses a non-zero argument here. Cash
        // ends at 10,000 - 100 - 10 + 1,000 = 10,890. Gold gains 1,000,000 and pays 50,000 and
        // 100,000 for the scrolls.
        game.TEST_SHOT_CASH(1000);
        Assert.Equal(10000 - 100 - 10 + 1000, game.player_cash);
        Assert.Equal(1000000 + 1000000 - 50000 - 100000, game.player_gold);
        Assert.Equal(1010, game.player_ticket);
        Assert.Equal(1001, game.player_bokgu);
        Assert.Equal(1001, game.player_REoption);

        Click("TEST_SHOT_Jewelry 20");
        Assert.Equal(20, game.item_option_lv[0]);
        Assert.True(game.jewerly_get_panel.activeSelf);

        // One HP potion is 5 of 10 weight, so the bar fills to 0.5.
        Click("TEST_SHOP_HP 1");
        Click("OnGUI_Shop_potion");
        Assert.Equal("1", game.potion_hp_Text.text);
        Assert.Equal("5/10", game.Weight_Text.text);
        Assert.Equal(0.5f, game.Weight_Img.fillAmount);
    }

    [Fact]
    public void AdRewards()
    {
        J_GameManager game = Scenes.Named();
        // With 0, the gold buy adds 1,000,000 and the counter stays at 0. The jewel buy is refused
        // with J_Add_RewardCtrl's text for fewer than 10 battles.
        Click("TEST_SHOT_GOLD 0");
        Assert.Equal(2000000, game.player_gold);
        Assert.Equal(0, game.add_reward_battle_count);

        Click("TEST_SHOT_Jewelry 0");
        Assert.Equal(0, game.item_sel[0]);
        Assert.Equal("전투를 해야 광고보상을 받을 수 있습니다.", game.Popup_guide_Text.text);
    }

    [Fact]
    public void AdRemovalAndBanner()
    {
        J_GameManager game = Scenes.Named();
        // The banner is shown by J_Add_bannerCtrl.Awake when the scene is built.
        Assert.True(Advertisement.Banner.shown);
        // This is called directly because Player.Command refuses it. On reload, Awake shows the
        // banner again before GameManager's own setup runs, since AdMob is built first. Its
        // staying hidden therefore comes from the saved flag.
        game.On_Add_Remove_Ctrl();
        Assert.False(Advertisement.Banner.shown);
        Assert.False(game.shop_buy_button[1].interactable);
        Assert.True(game.Checker_Obj[1].activeSelf);
        game = Scenes.Game(false);
        Assert.True(game.player_add_remove_on);
        Assert.False(Advertisement.Banner.shown);
    }

    [Fact]
    public void InAppPurchases()
    {
        J_GameManager game = Scenes.Named();
        // Every purchase is declined, so only the failure message prints and gold stays the same.
        string log = Scenes.Printed(() => Click("OnBtnPurchaseClicked 0"));
        Assert.Contains("구매 실패 : PaymentDeclined", log);
        Assert.Equal(1000000, game.player_gold);

        IStoreListener store = game;
        // Receipt "{}" fails too, because the validator throws on every receipt, and nothing is
        // granted.
        log = Scenes.Printed(() => store.ProcessPurchase(new PurchaseEventArgs(new Product("package_1", "{}"))));
        Assert.Contains("구매 실패 : 비정상 결제", log);
        Assert.Equal(1000000, game.player_gold);

        foreach (string paid in new[] { "TEST_ITEM_IN", "On_Add_Remove_Ctrl", "TEST_SHOT_CASH 1000" })
        {
            Assert.Contains("OnBtnPurchaseClicked", Player.Command(paid));
        }
        Assert.Equal(1000000, game.player_gold);
        Assert.Equal(10000, game.player_cash);
        Assert.False(game.player_add_remove_on);

        int[] materials = (int[])game.player_up_jaryo.Clone();
        // Called directly, the grant adds 50,000,000 gold and lowers no material.
        game.TEST_ITEM_IN();
        Assert.Equal(51000000, game.player_gold);
        Assert.All(materials, (held, i) => Assert.True(game.player_up_jaryo[i] >= held));
        game.TEST_SHOP_3BATTLE_PERCHASE();
        Assert.True(game.player_3battle_on);
        Assert.False(game.shop_buy_button[2].interactable);
    }

    [Fact]
    public void SoundSettings()
    {
        J_GameManager game = Scenes.Named();
        Assert.True(game.main_audio_sourse_obj[0].isPlaying);
        // After choices 1 and 2, music and effects are off, and PlayerPrefs.txt already holds the
        // setting.
        Click("OnAudio_Sel 1");
        Click("OnAudio_Sel 2");
        Assert.False(game.main_audio_sourse_obj[0].isPlaying);
        Assert.False(game.effect_audio_On);
        Assert.Contains("main_audio_On=0", Scenes.Read("PlayerPrefs.txt"));

        // The title scene reads the same prefs, so neither its music nor the start sound plays.
        Scenes.Load("01. LoginScene");
        J_LoginManager login = (J_LoginManager)Player.Script();
        Assert.False(login.audio[0].isPlaying);
        Click("OnClicked_Start");
        Assert.False(login.audio[1].isPlaying);

        game = Scenes.Game(false);
        Assert.False(game.main_audio_On);
        Assert.False(game.main_audio_sourse_obj[0].isPlaying);
        Assert.True(game.main_audio_sel_Button[1].interactable);
        Click("OnAudio_Sel 1");
        Assert.True(game.main_audio_sourse_obj[0].isPlaying);
    }

    [Fact]
    public void Links()
    {
        J_GameManager game = Scenes.Named();
        Assert.Contains("OpenURL: https://cafe.example/community", Scenes.Printed(() => Click("Cafe_link_open")));
        game.libu_panel.SetActive(true); // the review panel that level 5 opens
        Assert.Contains("OpenURL: ", Scenes.Printed(() => Click("GO_libu")));
        // With the review panel open, two clicks leave 10,100 cash, a single 100 over the start,
        // and the reload keeps it.
        Click("GO_libu");
        Assert.Equal(10100, game.player_cash);
        Assert.Equal(10100, Scenes.Game(false).player_cash);
    }
}
