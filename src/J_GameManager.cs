/*
 * Runs a weapon-upgrade game. On Start it reads the sound options from PlayerPrefs, resets the
 * upgrade and equip weapon panels, hides every battle map and actor, loads saved progress, and
 * decides whether to show name entry and the tutorial. An upgrade attempt starts in
 * OnClicked_Upgrade, which charges a cost chosen by level in gold, jaryo or one player_up_jaryo
 * slot. It then rolls success and grade, rebuilds the weapon's stats on success, and starts
 * upgrade_anim. That coroutine rerolls options and sockets on success, or marks the weapon broken
 * on failure, and saves the weapon. A broken weapon is then either reset to level 1 with a jaryo
 * refund (OnClicked_Restart) or repaired at its current level for bokgu (OnClicked_Retire).
 */
using LitJson;
using Spine;
using Spine.Unity;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public partial class J_GameManager : MonoBehaviour, IStoreListener
{
    private static IStoreController storeController;
    private static string[] sProductIds;

    #region 전역변수

    private string txtLog;

    private RFX4_CameraShake camera_shake;
    public MakeScene makescene_spine;

    //Add
    private J_Add_RewardCtrl ad_reward;
    private J_Add_bannerCtrl ad_banner;

    //Tutorial
    public int tutorial_num = 0;
    public Text tutorial_Text;
    public GameObject tutorial_Panel;
    public GameObject[] tutorial_border_Obj;
    #endregion

    #region 내부 스테이터스 
    //Player Status---------개수-0;
    public int player_lv = 1;
    public string player_name;
    public int player_weight;
    public bool player_3battle_on;
    public bool player_add_remove_on;
    public bool player_tutorial_on;

    //Weapone Status--------개수-10;
    public int weapone_price;
    /// <summary>
    /// Overwritten by every OnClicked_Upgrade call with the cost of that attempt. The currency
    /// depends on the level branch taken, so the number alone doesn't say whether it is gold, jaryo
    /// or an up_jaryo amount.
    /// </summary>
    public int weapone_up_price;
    /// <summary>
    /// Set true by the failure path of upgrade_anim. Cleared by OnClicked_Restart and by a paid
    /// OnClicked_Retire.
    /// </summary>
    public bool weapone_broken;
    /// <summary>
    /// Cost in player_bokgu that OnClicked_Retire compares against and deducts to clear a failed
    /// upgrade.
    /// </summary>
    public int weapone_bokgu_price;
    /// <summary>
    /// Amount added back to player_jaryo when OnClicked_Restart resets the weapon to level 1.
    /// </summary>
    public int weapone_jaryo_num;

    //Equip Weapone Status--------개수-10;
    public int equip_weapone_price;
    public int equip_weapone_up_price;

    //Dogam Weapone Status--------개수-10;
    public int dogam_weapone_price;
    public int dogam_weapone_up_price;

    //Weapone Dogam
    public string[] dogam_info;
    public int dogam_sel;
    public bool[] dogam_on;
    public Button[] dogam_button;
    public bool[] dogam_boksa_check;

    //Jewerly & Potion Inventory--개수-Variable;
    public int[] item_sel;
    public int[] item_option_sel;
    public int[] item_option_lv;

    public int item_select;
    public int item_socket_select;

    //Public Bool--------개수-30;
    bool battle_speed_on;
    bool gameover;
    bool battle_sel;
    int battle_dungeon_lv;
    int monster_num;
    int battle_spd_potion_time;

    //player Variable--개수-30;
    public int player_hit_count;
    public int player_drain_count;
    public int player_drain_mana_count;
    public int player_cri_plus_damage;
    public int player_cri_plus_rate;
    public int player_drain_num;
    public float player_drain_rate;
    public int player_drain_mana_num;
    public float player_drain_mana_rate;
    public int player_hp_up_num;
    public float player_hp_up_rate;
    public int player_mp_up_num;
    public float player_mp_up_rate;

    //monster variable--개수-30;
    public int monster_sel;
    public int monster_hp_max;
    public int monster_hp;
    public int monster_lv;
    public int monster_power;
    public float monster_spd;
    public int monster_hit_count;
    public int goblin_hit_point;

    public int top_level;

    public bool[] skill_sel_on;
    public int[] skill_sel_on_lv;
    public int skill_5_hit_count = 0;
    public int skill_6_8_hit_count = 0;
    public bool monster_stun;

    public int item_in_count;
    #endregion

    #region Images

    public Sprite[] weapone_Img;
    public Sprite[] weapone_option_Img;
    public Sprite[] jewerly_option_Img;
    public Sprite[] jaryo_Img;
    #endregion

    #region UI

    //Player UI---개수-10;
    public Text player_lv_Text;
    public Text player_name_Text;
    public Image player_exp_Img;
    public Text player_exp_Text;
    public Text player_gold_Text;
    public Text player_cash_Text;
    public Text player_jaryo_Text;
    public Text player_bokgu_Text;
    public Text player_REoption_Text;
    public Text player_ticket_Text;
    public Text[] player_up_jaryo_Text;
    public Animator[] player_item_get_Anim;

    //Weapon UI---개수-20;    
    public Text weapone_name_Text;
    public Text weapone_lv_Text;
    public Text weapone_grade_Text;
    public Text weapone_nagu_Text;
    public Text weapone_att_result_Text;
    public Text weapone_att_Text;
    public Text weapone_att_spd_Text;
    public GameObject[] weapone_option_sel_Obj;
    public Image[] weapone_option_sel_Img;
    public Text[] weapone_option_power_Text;
    public GameObject[] weapone_socket_sel_Obj;
    public Image[] weapone_socket_Img;
    public Text[] weapone_socket_power_sel_Text;

    public Text weapone_price_Text;
    public Text weapone_up_rate_Text;
    public Text weapone_up_price_Text;
    public Text weapone_bokgu_price_Text;
    public Text weapone_jaryo_num_Text;
    public GameObject weapone_up_go_Obj;
    public GameObject weapone_up_fail_Obj;
    public GameObject weapone_up_go_button_Obj;
    public Button weapone_up_go_Button;
    public Button weapone_sel_go_Button;
    public GameObject weapone_up_fail_button_Obj;
    public GameObject weapone_up_fail_blinder_Obj;

    public Image weapone_back_Img;
    public Image weapone_sword_Img;
    public Image weapone_upgrade_jaryo_Img;

    public Image weapone_upgrade_weapone;
    public GameObject weapone_upgrade_back_weapone;

    //Equip Weapon UI---개수-20;
    public Text equip_weapone_name_Text;
    public Text equip_weapone_lv_Text;
    public Text equip_weapone_grade_Text;
    public Text equip_weapone_nagu_Text;
    public Text equip_weapone_att_result_Text;
    public Text equip_weapone_att_Text;
    public Text equip_weapone_att_spd_Text;
    public GameObject[] equip_weapone_option_sel_Obj;
    public Image[] equip_weapone_option_sel_Img;
    public Text[] equip_weapone_option_power_Text;
    public GameObject[] equip_weapone_socket_sel_Obj;
    public Image[] equip_weapone_socket_Img;
    public Text[] equip_weapone_socket_power_sel_Text;

    public Text equip_weapone_price_Text;
    public Text equip_weapone_up_rate_Text;
    public Text equip_weapone_up_price_Text;
    public GameObject equip_weapone_NOweapone_blinder;
    public Text equip_weapone_equip_Text;
    public Button equip_weapone_up_go_Button;

    public Image equip_weapone_back_Img;
    public Image equip_weapone_sword_Img;
    public GameObject equip_weapone_up_button_Obj;
    public Button equip_weapone_repair_Button;
    public Image equip_weapon_up_Img;

    //Dogam Weapon UI---개수-20;
    public Text dogam_weapone_name_Text;
    public Text dogam_weapone_lv_Text;
    public Text dogam_weapone_grade_Text;
    public Text dogam_weapone_nagu_Text;
    public Text dogam_weapone_att_result_Text;
    public Text dogam_weapone_att_Text;
    public Text dogam_weapone_att_spd_Text;
    public GameObject[] dogam_weapone_option_sel_Obj;
    public Image[] dogam_weapone_option_sel_Img;
    public Text[] dogam_weapone_option_power_Text;
    public GameObject[] dogam_weapone_socket_sel_Obj;
    public Image[] dogam_weapone_socket_Img;
    public Text[] dogam_weapone_socket_power_sel_Text;

    public Text dogam_weapone_price_Text;

    public Image[] dogam_main_weapon_Img;

    public Image dogam_weapone_back_Img;
    public Image dogam_weapone_sword_Img;
    public Button dogam_weapone_boksa_Button;

    //Item Inventory UI---개수-Variable;
    public Image item_weapone_sword_Img;
    public Image item_weapone_back_Img;
    public Image[] item_socket_Img;
    public Text item_weapone_name_Text;

    public Image item_sel_Img;
    public Text item_sel_name_Text;

    public Text item_sel_info_Text;
    public Text item_sel_lv_grade_Text;
    public Text item_socket_up_price_Text;
    public Text item_socket_out_price_Text;
    public Text item_up_price_Text;
    public Text item_out_price_Text;

    public Image item_socket_up_Img;
    public Image[] item_socket_sel_Img;
    public Image item_sellprice_Img;
    public Image item_upprice_Img;
    public Button item_upgrade_Button;
    public Button[] item_socket_Obj;
    public GameObject[] item_socket_plus_Obj;
    public Button item_socket_upgrade_Button;
    public Text item_socket_on_price_Text;
    public GameObject[] item_item_border_Obj;
    public Button[] item_equip_button_Obj;
    public Image[] Item_chang_Img;
    public Button[] Item_chang_Button;

    public GameObject[] item_jayo_Obj;
    public GameObject[] item_control_Obj;


    public Text potion_hp_Text;
    public Text potion_spd_Text;
    public Text potion_mp_Text;

    public Button[] shop_buy_button;

    //Checker---0.weapone / 1.equip_weapone / 2.dogam / 3.jewerly / 4.shop / 5.setting / 6.inven
    public GameObject[] Checker_Obj;

    //Jewerly Pop
    public GameObject jewerly_get_panel;
    public Image jewerly_get_Img;
    public Text jewerly_get_name_Text;
    public Text jewerly_get_info_Text;
    public Text jewerly_get_lv_grade_Text;

    public Image Weight_Img;
    public Text Weight_Text;
    #endregion

    #region 배틀 UI

    public GameObject[] player_weapone_Obj;
    public GameObject[] player_weapone_effect_Obj;

    public GameObject player_speed_up_Obj;

    public Button[] battle_speed_onoff_button;
    public Button[] warphole_button;

    public GameObject hit_effect;

    public GameObject Battle_play_UI;
    public GameObject Battle_sel_UI;

    public Text Timer_Text;

    public GameObject player_hit;
    public Image player_hp_Img;
    public Image player_mp_Img;
    public Text player_hp_Text;
    public Text player_mp_Text;
    public Text[] player_hit_Text;
    public Text[] player_drain_Text;
    public Text[] player_drain_mana_Text;

    public Animator[] player_anim;//공격-0,죽음-1,승리-2
    public Animator Monster_Regen;
    public GameObject Monster_Regen_Effect;

    public GameObject[] Map_Obj;
    public GameObject[] player_Obj;
    public GameObject[] monster_Obj;
    public Text monster_name_Text;
    public Text monster_lv_Text;
    public Image monster_hp_Img;
    public Text[] monster_hit_Text;
    public Animator[] monster_anim;//공격-0,죽음-1
    public Text goblin_hit_point_Text;

    public Text player_potion_hp_Text;
    public Text player_potion_spd_Text;
    public Text player_potion_mp_Text;

    public Button[] player_potion_Button;

    //전체 인벤토리 갯수
    public GameObject[] battle_item_in_Obj;
    public Image[] battle_item_in_Img;
    public Text[] battle_item_in_Text;
    #endregion

    #region 기타 UI
    public AudioSource[] main_audio_sourse_obj;
    public AudioSource[] weapone_audio_sourse_obj;
    public AudioSource fail_audio_sourse_obj;
    public AudioSource[] battle_clear_audio_sourse_obj;
    public AudioSource item_get_audio_sourse_obj;
    public AudioSource[] upgrade_clear_audio_sourse_obj;

    public GameObject[] Window_UI_Obj;
    public GameObject Popup_guide_Obj;
    public Text Popup_guide_Text;

    public GameObject[] Upgrade_Effect;
    public GameObject Monster_Die_Effect;

    public Text Top_Lv_Text;
    public Button[] warfhole_sel_Button;
    public GameObject[] warfhole_sel_map_Obj;

    public Button[] main_audio_sel_Button;
    public Button[] effect_audio_sel_Button;
    public AudioSource[] effect_audio_Sound;

    public GameObject Start_name_Sel_Obj;
    public InputField name_InputField;
    #endregion

    public int position_battle;

    public GameObject libu_panel;

    /// <summary>
    /// Both ad components are taken from one scene object found by name. If "AdMob" or "Main
    /// Camera" is absent, Find returns null and the GetComponent call throws.
    /// </summary>
    private void Start()
    {
        camera_shake = GameObject.Find("Main Camera").GetComponent<RFX4_CameraShake>();

        ad_reward = GameObject.Find("AdMob").GetComponent<J_Add_RewardCtrl>();
        ad_banner = GameObject.Find("AdMob").GetComponent<J_Add_bannerCtrl>();

        #region Option 불러오기
        // GetInt returns the passed default when the key is missing, so a first launch has sound
        // on. Any stored value other than 1 turns the option off.
        int int_on = 1;

        //AudioSound 
        int_on = PlayerPrefs.GetInt("main_audio_On", int_on);
        if (int_on == 1)
        {
            main_audio_On = true;
        }
        else
        {
            main_audio_On = false;
        }

        // Reset to 1 so the effect-sound lookup gets the same "on" default no matter what the
        // music lookup returned.
        int_on = 1;

        int_on = PlayerPrefs.GetInt("effect_audio_On", int_on);
        if (int_on == 1)
        {
            effect_audio_On = true;
        }
        else
        {
            effect_audio_On = false;
        }

        // Called only after both flags are set, so the audio sources are updated from the loaded
        // options in one pass.
        OnSound_Ctrl();

        #endregion

        // The resets run before the load calls, so any field a loader assigns replaces the default
        // the reset just wrote.
        weapone_reset();
        equip_weapone_reset();

        // Every map, player and monster object starts hidden, so nothing from battle shows until a
        // battle turns its own objects on.
        for (int i = 0; i < Map_Obj.Length; i++)
        {
            Map_Obj[i].SetActive(false);
        }
        for (int i = 0; i < player_Obj.Length; i++)
        {
            player_Obj[i].SetActive(false);
        }
        for (int i = 0; i < monster_Obj.Length; i++)
        {
            monster_Obj[i].SetActive(false);
        }

        Player_Load_Func();
        Upgrade_weapone_Load_Func();
        Equip_weapone_Load_Func();
        Dogam_weapone_Load_Func();
        Jewerly_Load_Func();

        // A missing name or a level of zero or less is treated as a new player, who gets name
        // entry and the tutorial.
        if (player_name == null || player_lv <= 0)
        {
            Start_name_Sel_Obj.SetActive(true);
            OnClicked_Tutorial_Ctrl();
        }
        else
        {
            // A finished tutorial hides both the name panel and the tutorial panel. Otherwise the
            // tutorial runs again even for a named player.
            if (player_tutorial_on == true)
            {
                Start_name_Sel_Obj.SetActive(false);
                tutorial_Panel.SetActive(false);
            }
            else
            {
                OnClicked_Tutorial_Ctrl();
            }
        }
    }

    #region 강화, 장비 기본창 설정
    /// <summary>
    /// Builds a fresh level-1, grade-1 weapon. It clears every option slot, gives the weapon no
    /// sockets, sets durability, speed and attack, and puts the panel back into its normal upgrade
    /// state.
    /// </summary>
    private void weapone_reset()
    {
        weapone_lv = 1;
        weapone_grade = 1;
        for (int i = 0; i < weapone_option_sel.Length; i++)
        {
            weapone_option_sel_Obj[i].SetActive(false);
            weapone_option_sel[i] = 0;
            weapone_option_power[i] = 0;
            weapone_option_lv[i] = 0;
        }
        // All three sockets become -1, so a new weapon starts with no sockets at all.
        for (int i = 0; i < 3; i++)
        {
            weapone_socket[i] = -1;
            weapone_socket_sel_Obj[i].SetActive(false);
        }
        // With level 1 and grade 1 this is (int)(10 + 1*5*0.5) = 12 durability, and the current
        // value starts full.
        weapone_nagu_max = (int)(10 + weapone_lv * 5 * (weapone_grade * 0.5f));
        weapone_nagu = weapone_nagu_max;
        // Level 1 gives an attack speed of 1.01. Note that OnClicked_Upgrade uses different
        // per-level factors once the level rises.
        weapone_att_spd = 1f + 0.01f * weapone_lv;
        int att_ran;
        // Grade is 1 here, so att_ran is 2..9, and attack max is (int)(100 + 1.5) + att_ran =
        // 101 + att_ran.
        att_ran = Random.Range(1 + weapone_grade, 10);
        weapone_att_max = (int)(100 + weapone_lv * weapone_lv * (weapone_grade * 1.5f)) + (weapone_lv * att_ran * weapone_grade);
        // At level 1 and grade 1 the base is (int)(100 + 0.8) = 100, so min is 100 + att_ran,
        // always exactly one below max.
        weapone_att_min = (int)(100 + weapone_lv * weapone_lv * (weapone_grade * 0.8f)) + (weapone_lv * att_ran * weapone_grade);

        // The select button stays disabled on a fresh weapon.
        weapone_sel_go_Button.interactable = false;

        // Same five toggles as the success branch of upgrade_anim and OnClicked_Retire: the
        // upgrade controls are shown and the failure controls and blinder are hidden.
        weapone_up_go_Obj.SetActive(true);
        weapone_up_fail_Obj.SetActive(false);
        weapone_up_go_button_Obj.SetActive(true);
        weapone_up_fail_button_Obj.SetActive(false);
        weapone_up_fail_blinder_Obj.SetActive(false);

        OnGUI_weapone_upgrade();
    }
    /// <summary>
    /// Puts the equip panel into its empty state. Level, grade, durability, speed and attack all
    /// become zero, every option slot is cleared, and all sockets are set to -1.
    /// </summary>
    private void equip_weapone_reset()
    {
        // The label is rich text, so the color tag is rendered, not shown.
        equip_weapone_name_Text.text = "<color=#FFFFFFFF>무기 없음</color>";
        equip_weapone_NOweapone_blinder.SetActive(true);
        equip_weapone_equip_Text.text = "미착용";
        equip_weapone_up_button_Obj.SetActive(false);


        // Zero level and grade here stand for "nothing equipped", unlike weapone_reset, which uses
        // 1.
        equip_weapone_lv = 0;
        equip_weapone_grade = 0;
        for (int i = 0; i < equip_weapone_option_sel.Length; i++)
        {
            equip_weapone_option_sel_Obj[i].SetActive(false);
            equip_weapone_option_sel[i] = 0;
            equip_weapone_option_power[i] = 0;
            equip_weapone_option_lv[i] = 0;
        }
        for (int i = 0; i < 3; i++)
        {
            equip_weapone_socket[i] = -1;
            equip_weapone_socket_sel_Obj[i].SetActive(false);
        }
        equip_weapone_nagu_max = 0;
        equip_weapone_nagu = equip_weapone_nagu_max;
        equip_weapone_att_spd = 0;
        equip_weapone_att_max = 0;
        equip_weapone_att_min = 0;

        OnGUI_equip_weapone();
    }
    #endregion
    #region 강화 기능
    /// <summary>
    /// Charges the cost for the current level and returns early with a popup, fail sound and
    /// currency animation if the player can't pay. After paying it rolls success. On success it
    /// raises the level, picks a grade and recomputes durability, speed and attack before the
    /// coroutine rerolls options and sockets.
    /// </summary>
    public void OnClicked_Upgrade()
    {
        int up_ran;
        int grade_ran;

        // Reassigned after the payment step, so this starting zero is never used as a threshold.
        int up_per = 0;
        // Branch order sets the price. Levels 5, 10, 20 and 25 cost jaryo. Levels 15 and 30 cost
        // up_jaryo slots 1 and 2. Level 39 and up costs slot 4. Level 35 costs gold, and is tested
        // before the >= 31 case so it doesn't take slot 3. The other levels from 31 to 38 cost
        // slot 3. Every other level pays the gold formula.
        if (weapone_lv == 5)
        {
            weapone_up_price = 10;
            if (player_jaryo >= weapone_up_price)
            {
                player_jaryo -= weapone_up_price;
                // The currency animation plays on both success and failure of the payment check.
                // Index 2 goes with jaryo, 0 with gold, and 7 to 10 with up_jaryo slots 1 to 4.
                player_item_get_Anim[2].Play(0);
                On_Sound_Effect(1);
            }
            else
            {
                Debug.Log("재료 안됨");
                OnPopup_Guide("강화 재료가 부족합니다.");
                OnPlay_Fail_sound();
                player_item_get_Anim[2].Play(0);
                return;
            }
        }
        else if (weapone_lv == 10)
        {
            weapone_up_price = 30;
            if (player_jaryo >= weapone_up_price)
            {
                player_jaryo -= weapone_up_price;
                player_item_get_Anim[2].Play(0);
                On_Sound_Effect(1);
            }
            else
            {
                Debug.Log("재료 안됨");
                OnPopup_Guide("강화 재료가 부족합니다.");
                OnPlay_Fail_sound();
                player_item_get_Anim[2].Play(0);
                return;
            }
        }
        else if (weapone_lv == 20)
        {
            weapone_up_price = 70;
            if (player_jaryo >= weapone_up_price)
            {
                player_jaryo -= weapone_up_price;
                player_item_get_Anim[2].Play(0);
                On_Sound_Effect(1);
            }
            else
            {
                Debug.Log("재료 안됨");
                OnPopup_Guide("강화 재료가 부족합니다.");
                OnPlay_Fail_sound();
                player_item_get_Anim[2].Play(0);
                return;
            }
        }
        else if (weapone_lv == 25)
        {
            weapone_up_price = 120;
            if (player_jaryo >= weapone_up_price)
            {
                player_jaryo -= weapone_up_price;
                player_item_get_Anim[2].Play(0);
                On_Sound_Effect(1);
            }
            else
            {
                Debug.Log("재료 안됨");
                OnPopup_Guide("강화 재료가 부족합니다.");
                OnPlay_Fail_sound();
                player_item_get_Anim[2].Play(0);
                return;
            }
        }
        else if (weapone_lv == 15)
        {
            // A fixed count of 3 from up_jaryo slot 1, not a gold amount.
            weapone_up_price = 3;
            if (player_up_jaryo[1] >= weapone_up_price)
            {
                player_up_jaryo[1] -= weapone_up_price;
                player_item_get_Anim[7].Play(0);
                On_Sound_Effect(1);
            }
            else
            {
                Debug.Log("재료 안됨");
                OnPopup_Guide("강화 재료가 부족합니다.");
                OnPlay_Fail_sound();
                player_item_get_Anim[7].Play(0);
                return;
            }
        }
        else if (weapone_lv == 30)
        {
            weapone_up_price = 3;
            if (player_up_jaryo[2] >= weapone_up_price)
            {
                player_up_jaryo[2] -= weapone_up_price;
                player_item_get_Anim[8].Play(0);
                On_Sound_Effect(1);
            }
            else
            {
                Debug.Log("재료 안됨");
                OnPopup_Guide("강화 재료가 부족합니다.");
                OnPlay_Fail_sound();
                player_item_get_Anim[8].Play(0);
                return;
            }
        }
        else if (weapone_lv >= 39)
        {
            // Placed before the level 35 test, but the two can't both match, so the order only
            // matters against the >= 31 branch below.
            weapone_up_price = 3;
            if (player_up_jaryo[4] >= weapone_up_price)
            {
                player_up_jaryo[4] -= weapone_up_price;
                player_item_get_Anim[10].Play(0);
                On_Sound_Effect(1);
            }
            else
            {
                Debug.Log("재료 안됨");
                OnPopup_Guide("강화 재료가 부족합니다.");
                OnPlay_Fail_sound();
                player_item_get_Anim[10].Play(0);
                return;
            }
        }
        else if (weapone_lv == 35)
        {
            // The only gold-priced level above 30, at a flat 10,000,000.
            weapone_up_price = 10000000;
            if (player_gold >= weapone_up_price)
            {
                player_gold -= weapone_up_price;
                player_item_get_Anim[0].Play(0);
                On_Sound_Effect(1);
            }
            else
            {
                Debug.Log("돈 안됨");
                OnPopup_Guide("골드가 부족합니다.");
                OnPlay_Fail_sound();
                player_item_get_Anim[0].Play(0);
                return;
            }
        }
        else if(weapone_lv >= 31)
        {
            // Catches levels 31 to 34 and 36 to 38. The higher and milestone levels are taken by
            // the branches above.
            weapone_up_price = 3;
            if (player_up_jaryo[3] >= weapone_up_price)
            {
                player_up_jaryo[3] -= weapone_up_price;
                player_item_get_Anim[9].Play(0);
                On_Sound_Effect(1);
            }
            else
            {
                Debug.Log("재료 안됨");
                OnPopup_Guide("강화 재료가 부족합니다.");
                OnPlay_Fail_sound();
                player_item_get_Anim[9].Play(0);
                return;
            }
        }
        else
        {
            // Cost is (lv+1)² * 100 * lv. For example, level 3 gives 16*100*3 = 4800 gold, and
            // level 1 gives 400.
            weapone_up_price = (weapone_lv + 1) * (weapone_lv + 1) * 100 * weapone_lv;
            if (player_gold >= weapone_up_price)
            {
                player_gold -= weapone_up_price;
                player_item_get_Anim[0].Play(0);
                On_Sound_Effect(1);
            }
            else
            {
                Debug.Log("돈 안됨");
                OnPopup_Guide("골드가 부족합니다.");
                OnPlay_Fail_sound();
                player_item_get_Anim[0].Play(0);
                return;
            }
        }

        // Two independent rolls in 1..100: up_ran decides success, grade_ran picks the new grade.
        // The grade roll is taken even on failure and then ignored.
        up_ran = Random.Range(1, 101);

        // The success threshold falls by 2 per level, so the chance is (101 - 2*lv)%. For example,
        // at level 10 up_per = 81, so up_ran must be 81 or less, an 81% chance.
        up_per = 101 - weapone_lv * 2;
        // From level 31 an extra 3*(lv-30) is taken off. For example, level 31 gives 101-62-3 =
        // 36, level 35 gives 101-70-15 = 16, and level 38 gives 1. At 39 the result is negative
        // and the floor below lifts it to 1.
        if (weapone_lv >= 31)
        {
            up_per = up_per - 2 * (weapone_lv + 10 - 40) - (weapone_lv + 10 - 40);
        }
        // This floor keeps at least a 1% chance. Without it, high levels would make a zero or
        // negative threshold that up_ran (never below 1) could never meet.
        if (up_per <= 0)
            up_per = 1;

        grade_ran = Random.Range(1, 101);

        if (up_ran <= up_per)
        {
            // StartCoroutine runs upgrade_anim at once up to its first 0.1 s wait, then returns.
            // The level and grade changes below are therefore in place before the coroutine
            // rerolls options and sockets with them.
            StartCoroutine(upgrade_anim(true));
            weapone_lv++;

            // Grade odds from grade_ran: 1 = 40%, 2 = 30%, 3 = 15%, 4 = 10%, 5 = 5%. The last test
            // always holds, because grade_ran never exceeds 100.
            if (grade_ran <= 40)
            {
                weapone_grade = 1;
            }
            else if (grade_ran <= 70)
            {
                weapone_grade = 2;
            }
            else if (grade_ran <= 85)
            {
                weapone_grade = 3;
            }
            else if (grade_ran <= 95)
            {
                weapone_grade = 4;
            }
            else if (grade_ran <= 100)
            {
                weapone_grade = 5;
            }

            // Durability ignores grade here, unlike weapone_reset. For example, reaching level 6
            // gives 10 + 30 = 40, refilled to full.
            weapone_nagu_max = 10 + weapone_lv * 5;
            weapone_nagu = weapone_nagu_max;

            // The speed factor per level changes by band. For example, level 10 gives 1.3 and
            // level 20 gives 1.2. For levels above 40 no branch matches, so speed keeps its
            // earlier value.
            if (weapone_lv <= 15)
            {
                weapone_att_spd = 1f + 0.03f * weapone_lv;
            }
            else if (weapone_lv <= 30)
            {
                weapone_att_spd = 1f + 0.01f * weapone_lv;
            }
            else if (weapone_lv < 40)
            {
                weapone_att_spd = 1f + 0.04f * weapone_lv;
            }
            else if (weapone_lv == 40)
            {
                weapone_att_spd = 1f + 0.06f * weapone_lv;
            }

            int att_ran;
            // Random.Range with ints excludes the upper bound, so att_ran is taken from 1+grade to 9.
            // Grade 5 gives 6 to 9.
            att_ran = Random.Range(1 + weapone_grade, 10);

            // Attack is 100 + lv² * grade * k plus a lv*att_ran*grade term, and k grows in each
            // level band. For example, at level 5, grade 2, att_ran 4: max = 100 + 25*5.8 = 245, plus
            // (int)(40*0.4) = 16, giving 261.
            if (weapone_lv <= 15)
            {
                // Each product is cast to int separately, so fractions are dropped twice. The
                // grade 2 example gives min = (int)(100 + 25*2.4) = 160, plus 16, for 176.
                weapone_att_max = (int)(100 + weapone_lv * weapone_lv * (weapone_grade * 2.9f)) + (int)((weapone_lv * att_ran * weapone_grade) * 0.4f);
                weapone_att_min = (int)(100 + weapone_lv * weapone_lv * (weapone_grade * 1.2f)) + (int)((weapone_lv * att_ran * weapone_grade) * 0.4f);
            }
            else if (weapone_lv <= 30)
            {
                weapone_att_max = (int)(100 + weapone_lv * weapone_lv * (weapone_grade * 7f)) + (int)((weapone_lv * att_ran * weapone_grade) * 0.6f);
                weapone_att_min = (int)(100 + weapone_lv * weapone_lv * (weapone_grade * 2.7f)) + (int)((weapone_lv * att_ran * weapone_grade) * 0.6f);
            }
            else if (weapone_lv < 40)
            {
                weapone_att_max = (int)(100 + weapone_lv * weapone_lv * (weapone_grade * 14f)) + (int)((weapone_lv * att_ran * weapone_grade) * 0.8f);
                weapone_att_min = (int)(100 + weapone_lv * weapone_lv * (weapone_grade * 7.25f)) + (int)((weapone_lv * att_ran * weapone_grade) * 0.8f);
            }
            else if (weapone_lv == 40)
            {
                // Only level 40 adds the att_ran term uncast and unscaled. Levels above 40 match
                // no branch, so attack stays as it was.
                weapone_att_max = (int)(100 + weapone_lv * weapone_lv * (weapone_grade * 22f)) + (weapone_lv * att_ran * weapone_grade);
                weapone_att_min = (int)(100 + weapone_lv * weapone_lv * (weapone_grade * 16f)) + (weapone_lv * att_ran * weapone_grade);
            }

        }
        else
        {
            // A failed roll changes no stats or level here. The coroutine only marks the weapon
            // broken and switches the panel.
            StartCoroutine(upgrade_anim(false));
        }


        // Player currency is saved at once. The weapon itself is saved only at the end of
        // upgrade_anim, after its waits.
        Player_Save_Func();
    }
    /// <summary>
    /// Plays the result and applies the timed UI changes. Success rebuilds options and sockets for
    /// the new grade, updates the sprite, then shows a grade effect about 1.4 s in. Failure flags
    /// the weapon broken, shows the failure controls and brings the windows back after about 2.1 s.
    /// Both paths end by saving the weapon.
    /// </summary>
    IEnumerator upgrade_anim(bool success)
    {
        if (success == true)
        {
            makescene_spine.Success();
            yield return new WaitForSeconds(0.1f);
            // Windows 2 and 3 are hidden while the result plays. Only the failure path turns them
            // back on at its end.
            Window_UI_Obj[2].SetActive(false);
            Window_UI_Obj[3].SetActive(false);
            // Every option slot is cleared first, so slots above the new grade's count don't keep
            // values from the old weapon.
            for (int i = 0; i < weapone_option_sel.Length; i++)
            {
                weapone_option_sel_Obj[i].SetActive(false);
                weapone_option_sel[i] = 0;
                weapone_option_power[i] = 0;
                weapone_option_lv[i] = 0;
            }

            // A weapon gets grade minus one options. Grade 1 gets none and grade 5 gets four. Each
            // option has a type from 1 to 17 and a level from 1 to 5, and its power comes from
            // Option_power_cul with the new weapon level.
            for (int i = 0; i < weapone_grade - 1; i++)
            {
                weapone_option_sel_Obj[i].SetActive(true);
                weapone_option_sel[i] = Random.Range(1, 18);
                weapone_option_lv[i] = Random.Range(1, 6);
                weapone_option_power[i] = Option_power_cul(weapone_option_sel[i], weapone_option_lv[i], weapone_lv);
            }

            for (int i = 0; i < 3; i++)
            {
                weapone_socket[i] = -1;
                weapone_socket_sel_Obj[i].SetActive(false);
            }

            int socket_chance;
            // The roll is 0 to 100 inclusive, 101 values. That gives no sockets for 0 to 85 (86
            // values), one for 86 to 95 (10), two for 96 to 99 (4) and three only for 100.
            socket_chance = Random.Range(0, 100 + 1);

            if (socket_chance <= 85)
            {

            }
            else if (socket_chance <= 95)
            {
                for (int i = 0; i < 1; i++)
                {
                    // Zero marks an open, empty socket, while -1 marks a socket that doesn't
                    // exist. Sockets above the rolled count were set to -1 above.
                    weapone_socket[i] = 0;
                    weapone_socket_sel_Obj[i].SetActive(true);
                }
            }
            else if (socket_chance <= 99)
            {
                for (int i = 0; i < 2; i++)
                {
                    weapone_socket[i] = 0;
                    weapone_socket_sel_Obj[i].SetActive(true);
                }
            }
            else if (socket_chance <= 100)
            {
                for (int i = 0; i < 3; i++)
                {
                    weapone_socket[i] = 0;
                    weapone_socket_sel_Obj[i].SetActive(true);
                }
            }

            weapone_up_go_Obj.SetActive(true);
            weapone_up_fail_Obj.SetActive(false);
            weapone_up_go_button_Obj.SetActive(true);
            weapone_up_fail_button_Obj.SetActive(false);
            weapone_up_fail_blinder_Obj.SetActive(false);


            // The sprite index follows the level, so weapone_Img needs an entry for every
            // reachable level. Level n uses element n-1.
            weapone_upgrade_weapone.sprite = weapone_Img[weapone_lv - 1];

            OnGUI_weapone_upgrade();
            // Timings are measured from the 0.1 s step. The clear sound plays after 0.6 s, and the
            // grade effect follows 0.7 s later.
            yield return new WaitForSeconds(0.6f);
            if (effect_audio_On == true)
            {
                upgrade_clear_audio_sourse_obj[2].Play();
            }
            yield return new WaitForSeconds(0.7f);
            Weapone_upgrade_back_effect_off();
            // Upgrade_Effect is read in bands of five, one per grade. Levels 1 to 15 use 0 to 4,
            // levels 16 to 30 use 5 to 9, and levels 31 to 40 use 10 to 14. Above 40 no effect is
            // shown.
            if (weapone_lv <= 15)
            {
                Upgrade_Effect[weapone_grade - 1].SetActive(true);
            }
            else if (weapone_lv <= 30)
            {
                Upgrade_Effect[weapone_grade - 1 + 5].SetActive(true);
            }
            else if (weapone_lv <= 40)
            {
                Upgrade_Effect[weapone_grade - 1 + 10].SetActive(true);
            }
            if (effect_audio_On == true)
            {
                upgrade_clear_audio_sourse_obj[1].Play();
            }
            // Shown after the back effect is turned off just above, so the new weapon's backdrop
            // is the last thing enabled.
            weapone_upgrade_back_weapone.SetActive(true);
        }
        else
        {
            makescene_spine.Fail();
            yield return new WaitForSeconds(0.1f);
            Window_UI_Obj[2].SetActive(false);
            Window_UI_Obj[3].SetActive(false);
            // The level is left as it was, so OnClicked_Retire can bring the weapon back at the
            // level where it failed.
            weapone_broken = true;

            weapone_up_go_Obj.SetActive(false);
            weapone_up_fail_Obj.SetActive(true);
            weapone_up_go_button_Obj.SetActive(false);
            weapone_up_fail_button_Obj.SetActive(true);
            // The blinder covers the normal controls, so only the restart and repair choices are
            // left while the weapon is broken.
            weapone_up_fail_blinder_Obj.SetActive(true);

            OnGUI_weapone_upgrade();
            yield return new WaitForSeconds(0.5f);
            if (effect_audio_On == true)
            {
                upgrade_clear_audio_sourse_obj[2].Play();
            }
            yield return new WaitForSeconds(1.5f);
            if (effect_audio_On == true)
            {
                upgrade_clear_audio_sourse_obj[0].Play();
            }
            // Windows come back only after the full failure sequence, about 2.1 s after the click.
            Window_UI_Obj[2].SetActive(true);
            Window_UI_Obj[3].SetActive(true);
        }
        // Runs only once the waits are over, so the saved weapon state trails the currency save
        // made in OnClicked_Upgrade.
        Upgrade_weapone_Save_Func();
    }
    /// <summary>
    /// Gives up the weapon: it refunds weapone_jaryo_num jaryo, rebuilds a level-1 weapon through
    /// weapone_reset, and saves both the weapon and the player.
    /// </summary>
    public void OnClicked_Restart()
    {
        weapone_broken = false;
        player_jaryo += weapone_jaryo_num;
        player_item_get_Anim[2].Play(0);
        weapone_reset();
        On_Sound_Effect(1);


        Upgrade_weapone_Save_Func();
        Player_Save_Func();
    }
    /// <summary>
    /// Repairs a failed weapon for bokgu. Level, grade, options and stats are kept, because the
    /// failure path never changed them. Only the broken flag and the panel state are restored.
    /// </summary>
    public void OnClicked_Retire()
    {

        // Equal amounts are enough. On a shortfall nothing changes, and the player only gets the
        // popup and fail sound.
        if (player_bokgu >= weapone_bokgu_price)
        {
            weapone_broken = false;
            player_bokgu -= weapone_bokgu_price;
            player_item_get_Anim[3].Play(0);
            weapone_up_go_Obj.SetActive(true);
            weapone_up_fail_Obj.SetActive(false);
            weapone_up_go_button_Obj.SetActive(true);
            weapone_up_fail_button_Obj.SetActive(false);
            weapone_up_fail_blinder_Obj.SetActive(false);

            OnGUI_weapone_upgrade();

            On_Sound_Effect(1);
            Upgrade_weapone_Save_Func();
            Player_Save_Func();

        }
        else
        {
            Debug.Log("복구 불가, 복구주문서 부족");
            OnPopup_Guide("복구주문서가 부족합니다.");
            OnPlay_Fail_sound();
        }
    }
    #endregion
}
