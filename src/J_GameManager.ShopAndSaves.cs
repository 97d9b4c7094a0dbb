/*
 * Handles shop purchases, potion use, battle speed, sound settings and saving or loading weapon,
 * collection and jewel data as JSON files, all through fields shared on this partial class.
 * Purchase methods check gold or cash, apply the change, play a sound or show a guide popup, then
 * refresh the player info and call Player_Save_Func so the new balance is kept. Jewel slots are
 * the first 21 entries of item_sel, item_option_sel and item_option_lv, where an item_sel of 0
 * marks an empty slot. Each save method rebuilds a one-record list and overwrites its file, and
 * each load reads record 0 back into the same fields.
 */
using Spine;
using Spine.Unity;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;
public partial class J_GameManager : MonoBehaviour, IStoreListener
{


    /// <summary>
    /// num selects the offer. 0 checks for a free slot and then starts reward 8. 1 costs 1,000,000
    /// gold for a level 1 jewel. 20 costs 100 cash for a level 20 jewel. 40 costs 800 cash for a
    /// level 40 jewel. Any other value only plays the fail sound, but the info refresh and save at
    /// the end still run.
    /// </summary>
    public void TEST_SHOT_Jewelry(int num)
    {
        if (num == 0)
        {
            // Passing 0 only checks for space, so nothing is stored here. The reward call runs
            // only when a slot is free.
            if (Get_Jewerly_ADD_perchase(0) == 0)
            {
                ad_reward.OnClicked_Reward(8);
            }
            else
            {
                Debug.Log("아이템창 부족 : 보석뽑기");
                OnPopup_Guide("아이템창이 부족합니다.");
                OnPlay_Fail_sound();
            }
        }
        else if (num == 1)
        {
            if (player_gold >= 1000000)
            {
                // A return of 0 means the jewel was already written and the jewel file saved, so
                // the currency is taken only after the slot is filled.
                if (Get_Jewerly_ADD_perchase(1) == 0)
                {
                    //--플레이어 재화 변경--
                    player_gold -= 1000000;
                    On_Sound_Effect(2);
                }
                else
                {
                    Debug.Log("아이템창 부족 : 보석뽑기");
                    OnPopup_Guide("아이템창이 부족합니다.");
                    OnPlay_Fail_sound();
                }
            }
            else
            {
                Debug.Log("골드부족 : 보석 구매");
                OnPopup_Guide("골드가 부족합니다.");
                OnPlay_Fail_sound();
            }
            // The animation plays whether the purchase went through or not.
            player_item_get_Anim[0].Play(0);
        }
        else if (num == 20)
        {
            if (player_cash >= 100)
            {
                if (Get_Jewerly_ADD_perchase(20) == 0)
                {
                    //--플레이어 재화 변경--
                    player_cash -= 100;
                    On_Sound_Effect(2);
                }
                else
                {
                    Debug.Log("아이템창 부족 : 보석뽑기");
                    OnPopup_Guide("아이템창이 부족합니다.");
                    OnPlay_Fail_sound();
                }
            }
            else
            {
                Debug.Log("보석부족 : 보석 구매");
                OnPopup_Guide("자수정이 부족합니다.");
                OnPlay_Fail_sound();
            }
            player_item_get_Anim[1].Play(0);
        }
        else if (num == 40)
        {
            if (player_cash >= 800)
            {
                if (Get_Jewerly_ADD_perchase(40) == 0)
                {
                    //--플레이어 재화 변경--
                    player_cash -= 800;
                    On_Sound_Effect(2);
                }
                else
                {
                    Debug.Log("아이템창 부족 : 보석뽑기");
                    OnPopup_Guide("아이템창이 부족합니다.");
                    OnPlay_Fail_sound();
                }
            }
            else
            {
                Debug.Log("보석부족 : 보석 구매");
                OnPopup_Guide("자수정이 부족합니다.");
                OnPlay_Fail_sound();
            }
            player_item_get_Anim[1].Play(0);
        }
        else
        {
            OnPlay_Fail_sound();
        }
        OnGUI_Player_info();
        // Only the currency change is saved here, because the jewel arrays were already written by
        // Jewerly_Save_Func inside the add call.
        Player_Save_Func();
    }
    /// <summary>
    /// Fills the first empty slot of 21 with a random level 1 option and returns that option
    /// number. If every slot is taken, it logs, plays the fail sound and returns 0.
    /// </summary>
    public int Get_Jewerly_ADD()
    {
        int get = 0, option_sel = 0, option_lv = 0;
        bool not_full = false;
        for (int i = 0; i < 21; i++)
        {
            if (item_sel[i] == 0)
            {
                // The int overload of Random.Range excludes its upper bound, so the roll is 1 to
                // 23. The switch maps each roll to a jewel kind from 1 to 5. Kinds 3, 4 and 5 each
                // cover 5 rolls (5/23 each), and kinds 1 and 2 cover 4 rolls each. For example,
                // roll 6 gives kind 2.
                option_sel = Random.Range(1, 24);
                option_lv = 1;
                switch (option_sel)
                {
                    case 1: get = 4; break;
                    case 2: get = 1; break;
                    case 3: get = 3; break;
                    case 4: get = 5; break;
                    case 5: get = 5; break;
                    case 6: get = 2; break;
                    case 7: get = 1; break;
                    case 8: get = 3; break;
                    case 9: get = 4; break;
                    case 10: get = 2; break;
                    case 11: get = 5; break;
                    case 12: get = 4; break;
                    case 13: get = 2; break;
                    case 14: get = 3; break;
                    case 15: get = 1; break;
                    case 16: get = 3; break;
                    case 17: get = 1; break;
                    case 18: get = 4; break;
                    case 19: get = 2; break;
                    case 20: get = 5; break;
                    case 21: get = 3; break;
                    case 22: get = 4; break;
                    case 23: get = 5; break;
                }
                item_sel[i] = get;
                item_option_sel[i] = option_sel;
                item_option_lv[i] = option_lv;
                not_full = true;
                // The save runs after all three arrays hold the new slot, so the file gets a
                // matching kind, option and level.
                OnGUI_Jewerly_Update();
                Jewerly_Save_Func();
                return option_sel;
            }
        }
        // This point is reached only when no slot was empty, so option_sel is still 0.
        if (!not_full)
        {
            Debug.Log("아이템창 부족 : 보석획득");
            OnPlay_Fail_sound();
            return option_sel;
        }
        else
        {
            return option_sel;
        }
    }
    /// <summary>
    /// num is both the jewel level and a mode: 0 only checks for space, and any other value stores
    /// the jewel at that level. It returns 0 when a free slot exists and -1 when all 21 slots are
    /// full. The random roll happens in both modes.
    /// </summary>
    public int Get_Jewerly_ADD_perchase(int num)
    {
        int get = 0, option_sel = 0, option_lv = 0;
        bool not_full = false;
        for (int i = 0; i < 21; i++)
        {
            if (item_sel[i] == 0)
            {
                option_sel = Random.Range(1, 24);
                option_lv = num;
                switch (option_sel)
                {
                    case 1: get = 4; break;
                    case 2: get = 1; break;
                    case 3: get = 3; break;
                    case 4: get = 5; break;
                    case 5: get = 5; break;
                    case 6: get = 2; break;
                    case 7: get = 1; break;
                    case 8: get = 3; break;
                    case 9: get = 4; break;
                    case 10: get = 2; break;
                    case 11: get = 5; break;
                    case 12: get = 4; break;
                    case 13: get = 2; break;
                    case 14: get = 3; break;
                    case 15: get = 1; break;
                    case 16: get = 3; break;
                    case 17: get = 1; break;
                    case 18: get = 4; break;
                    case 19: get = 2; break;
                    case 20: get = 5; break;
                    case 21: get = 3; break;
                    case 22: get = 4; break;
                    case 23: get = 5; break;
                }
                not_full = true;
                // When storing, this block writes the slot, fills and opens the result panel,
                // closes windows 3 and 4, refreshes the jewel list and saves it.
                if (num != 0)
                {
                    item_sel[i] = get;
                    item_option_sel[i] = option_sel;
                    item_option_lv[i] = option_lv;
                    OnGUI_Jewerly_Get(get, option_sel, option_lv);
                    jewerly_get_panel.SetActive(true);
                    Window_UI_Obj[3].SetActive(false);
                    Window_UI_Obj[4].SetActive(false);
                    OnGUI_Jewerly_Update();
                    On_Sound_Effect(2);
                    Jewerly_Save_Func();
                }
                return 0;
            }
        }
        if (!not_full)
        {
            return -1;
        }
        return 0;
        
    }
    /// <summary>
    /// Each potion of the three kinds weighs 5, and capacity is level × 10. Example: at level 12
    /// with 20 potions, the weight is 100 and the maximum is 120, so the bar is 0.83 full.
    /// </summary>
    public void Weight_Cul()
    {
        player_weight = 0;
        player_weight += player_potion[0] * 5;
        player_weight += player_potion[1] * 5;
        player_weight += player_potion[2] * 5;
        player_weight_max = player_lv * 10;
        Weight_Text.text = player_weight + "/" + player_weight_max;
        Weight_Img.fillAmount = (float)player_weight / player_weight_max;
    }
    /// <summary>
    /// Index 0 is the HP potion, 1 the speed potion and 2 the MP potion, in this method and in the
    /// shop and battle methods below.
    /// </summary>
    public void OnGUI_Shop_potion()
    {
        potion_hp_Text.text = player_potion[0].ToString();
        potion_spd_Text.text = player_potion[1].ToString();
        potion_mp_Text.text = player_potion[2].ToString();
    }



    /// <summary>
    /// num is the quantity. 1 costs 10,000 gold, 10 costs 100,000 gold and 100 costs 100 cash.
    /// Every path ends by refreshing the count and info and saving, including failed purchases.
    /// </summary>
    public void TEST_SHOP_HP(int num)
    {
        if (num == 1)
        {
            if (player_gold >= 10000)
            {
                // Recomputed first so the check below uses the current counts and level.
                Weight_Cul();
                // Example: level 12 (max 120) at weight 115 can buy one potion, since 120 is not
                // over 120, but not ten, since 165 is over 120. A weight refusal shows the popup
                // without the fail sound.
                if (player_weight + 5 > player_weight_max)
                {
                    Debug.Log("무게부족 : 물약구매");
                    OnPopup_Guide("너무 무겁습니다.");
                }
                else
                {
                    //--플레이어 재화 변경--
                    player_potion[0]++;
                    player_gold -= 10000;
                    // Called again after the change so the weight text and bar show the new total.
                    Weight_Cul();
                    On_Sound_Effect(2);
                }
            }
            else
            {
                Debug.Log("골드부족 : 물약구매");
                OnPopup_Guide("골드가 부족합니다.");
                OnPlay_Fail_sound();
            }
        }
        else if (num == 10)
        {
            if (player_gold >= 100000)
            {
                Weight_Cul();
                if (player_weight + 50 > player_weight_max)
                {
                    Debug.Log("무게부족 : 물약구매");
                    OnPopup_Guide("너무 무겁습니다.");
                }
                else
                {
                    //--플레이어 재화 변경--
                    player_potion[0] += 10;
                    player_gold -= 100000;
                    Weight_Cul();
                    On_Sound_Effect(2);
                }

            }
            else
            {
                Debug.Log("골드부족 : 물약구매");
                OnPopup_Guide("골드가 부족합니다.");
                OnPlay_Fail_sound();
            }
        }
        else if (num == 100)
        {
            // This branch does no weight check, and the Weight_Cul after it only updates the
            // display, so the shown weight can go past the maximum.
            if (player_cash >= 100)
            {

                //--플레이어 재화 변경--
                player_potion[0] += 100;
                player_cash -= 100;
                Weight_Cul();
                On_Sound_Effect(2);
            }
            else
            {
                Debug.Log("캐쉬부족 : 물약구매");
                OnPopup_Guide("자수정이 부족합니다.");
                OnPlay_Fail_sound();
            }
        }
        else
        {
            OnPlay_Fail_sound();
        }
        potion_hp_Text.text = player_potion[0].ToString();
        OnGUI_Player_info();
        Player_Save_Func();
    }
    /// <summary>
    /// Same flow as TEST_SHOP_HP for potion index 1, at twice the prices: 20,000 or 200,000 gold,
    /// or 200 cash for 100.
    /// </summary>
    public void TEST_SHOP_SPD(int num)
    {
        if (num == 1)
        {
            if (player_gold >= 20000)
            {
                Weight_Cul();
                if (player_weight + 5 > player_weight_max)
                {
                    Debug.Log("무게부족 : 물약구매");
                    OnPopup_Guide("너무 무겁습니다.");
                }
                else
                {
                    //--플레이어 재화 변경--
                    player_potion[1]++;
                    player_gold -= 20000;
                    Weight_Cul();
                    On_Sound_Effect(2);
                }
            }
            else
            {
                Debug.Log("골드부족 : 물약구매");
                OnPopup_Guide("골드가 부족합니다.");
                OnPlay_Fail_sound();
            }
        }
        else if (num == 10)
        {
            if (player_gold >= 200000)
            {
                Weight_Cul();
                if (player_weight + 50 > player_weight_max)
                {
                    Debug.Log("무게부족 : 물약구매");
                    OnPopup_Guide("너무 무겁습니다.");
                }
                else
                {
                    //--플레이어 재화 변경--
                    player_potion[1] += 10;
                    player_gold -= 200000;
                    Weight_Cul();
                    On_Sound_Effect(2);
                }

            }
            else
            {
                Debug.Log("골드부족 : 물약구매");
                OnPopup_Guide("골드가 부족합니다.");
                OnPlay_Fail_sound();
            }
        }
        else if (num == 100)
        {
            if (player_cash >= 200)
            {

                //--플레이어 재화 변경--
                player_potion[1] += 100;
                player_cash -= 200;
                Weight_Cul();
                On_Sound_Effect(2);
            }
            else
            {
                Debug.Log("캐쉬부족 : 물약구매");
                OnPopup_Guide("자수정이 부족합니다.");
                OnPlay_Fail_sound();
            }
        }
        else
        {
            OnPlay_Fail_sound();
        }
        potion_spd_Text.text = player_potion[1].ToString();
        OnGUI_Player_info();
        Player_Save_Func();
    }
    /// <summary>
    /// Same flow for potion index 2, at three times the HP prices: 30,000 or 300,000 gold, or 300
    /// cash for 100.
    /// </summary>
    public void TEST_SHOP_MP(int num)
    {
        if(num == 1)
        {
            if (player_gold >= 30000)
            {
                Weight_Cul();
                if (player_weight + 5 > player_weight_max)
                {
                    Debug.Log("무게부족 : 물약구매");
                    OnPopup_Guide("너무 무겁습니다.");
                }
                else
                {
                    //--플레이어 재화 변경--
                    player_potion[2]++;
                    player_gold -= 30000;
                    On_Sound_Effect(2);
                    Weight_Cul();
                }
            }
            else
            {
                Debug.Log("골드부족 : 물약구매");
                OnPopup_Guide("골드가 부족합니다.");
                OnPlay_Fail_sound();
            }
        }
        else if(num == 10)
        {
            if(player_gold >= 300000)
            {
                Weight_Cul();
                if (player_weight + 50 > player_weight_max)
                {
                    Debug.Log("무게부족 : 물약구매");
                    OnPopup_Guide("너무 무겁습니다.");
                }
                else
                {
                    //--플레이어 재화 변경--
                    player_potion[2] += 10;
                    player_gold -= 300000;
                    Weight_Cul();
                    On_Sound_Effect(2);
                }
                
            }
            else
            {
                Debug.Log("골드부족 : 물약구매");
                OnPopup_Guide("골드가 부족합니다.");
                OnPlay_Fail_sound();
            }
        }
        else if(num == 100)
        {
            if (player_cash >= 300)
            {

                //--플레이어 재화 변경--
                player_potion[2] += 100;
                player_cash -= 300;
                Weight_Cul();
                On_Sound_Effect(2);
            }
            else
            {
                Debug.Log("캐쉬부족 : 물약구매");
                OnPopup_Guide("자수정이 부족합니다.");
                OnPlay_Fail_sound();
            }
        }
        else
        {
            OnPlay_Fail_sound();
        }
        potion_mp_Text.text = player_potion[2].ToString();
        OnGUI_Player_info();
        Player_Save_Func();
    }
	/// <summary>
	/// Uses one HP potion and heals level × 1000, capped at player_hp_max_Result. Example: at level
	/// 5 with 2,000 HP of 20,000, HP becomes 7,000. The count is not checked before it is
	/// decremented.
	/// </summary>
	public void TEST_BATTLE_HP()
	{
        player_potion[0]--;
        player_hp += player_lv * 1000;
        if (player_hp_max_Result < player_hp)
        {
            player_hp = player_hp_max_Result;
        }
        OnGUI_Battle_Player_info();
        OnGUI_Potion();
        Player_Save_Func();
    }
    /// <summary>
    /// The speed effect itself is handled by OnClicked_Spd_potion. This method only changes the
    /// count, refreshes and saves.
    /// </summary>
    public void TEST_BATTLE_SPD()
    {
        player_potion[1]--;
        OnClicked_Spd_potion();
        OnGUI_Battle_Player_info();
        OnGUI_Potion();
        Player_Save_Func();
    }
    /// <summary>
    /// Restores a flat 100 MP whatever the level, capped at player_mp_max_Result.
    /// </summary>
    public void TEST_BATTLE_MP()
    {
        player_potion[2]--;
        player_mp += 100;
        if (player_mp_max_Result < player_mp)
        {
            player_mp = player_mp_max_Result;
        }
        OnGUI_Battle_Player_info();
        OnGUI_Potion();
        Player_Save_Func();
    }
    /// <summary>
    /// Grants a fixed bundle of every currency and upgrade material, then refreshes and saves.
    /// </summary>
    public void TEST_ITEM_IN()
    {
        player_gold += 50000000;
        player_cash += 20000;
        player_jaryo += 100;
        for(int i = 0; i < 3; ++i)
        {
            // Index 0 gets 300, index 1 gets 200, and index 2 gets 100. The others are not touched.
            player_up_jaryo[i] += 100 * (3 - i);
        }
        OnGUI_Player_info();
        On_Sound_Effect(2);
        Player_Save_Func();
    }
    /// <summary>
    /// A second grant bundle covering gold, cash, restore items, reroll items and tickets.
    /// </summary>
    public void TEST_ITEM_IN2()
    {
        player_gold += 50000000;
        player_cash += 20000;
        player_bokgu += 1000;
        player_REoption += 1000;
        player_ticket += 500;
        OnGUI_Player_info();
        On_Sound_Effect(2);
        Player_Save_Func();
    }
    /// <summary>
    /// Turns on both owned passes without payment. On_Shop_button_Ctrl then locks their shop
    /// buttons.
    /// </summary>
    public void TEST_ITEM_IN3()
    {
        player_3battle_on = true;
        player_add_remove_on = true;
        On_Shop_button_Ctrl();
        OnGUI_Player_info();
        On_Sound_Effect(2);
        Player_Save_Func();
    }
	/// <summary>
	/// Reapplies the stored speed choice without toggling it, and only when the pass is owned.
	/// Time.timeScale of 3 makes Unity's scaled time run three times as fast. In each state,
	/// exactly one of the two speed buttons is interactable.
	/// </summary>
	public void TEST_3BATTLE_SPEED_AUTO()
	{
        if(player_3battle_on)
		{
            if(battle_speed_on)
			{
                Time.timeScale = 3;
                battle_speed_onoff_button[0].interactable = true;
                battle_speed_onoff_button[1].interactable = false;
            }
            else
			{
                Time.timeScale = 1;
                battle_speed_onoff_button[0].interactable = false;
                battle_speed_onoff_button[1].interactable = true;
            }
		}
	}
    /// <summary>
    /// Flips battle_speed_on, then applies the matching time scale and button states. Without the
    /// pass, it only shows a popup and plays the fail sound.
    /// </summary>
    public void TEST_3BATTLE_SPEED()
    {
        if (player_3battle_on)
        {
            if(battle_speed_on)
			{
                battle_speed_on = false;
                battle_speed_back();

			}
			else
			{
                battle_speed_on = true;
                battle_speed_up();

			}
        }
        else
        {
            Debug.Log("오류 : 3배속 전투 미구매");
            OnPopup_Guide("3배속 이용권이 없습니다.");
            OnPlay_Fail_sound();
        }
    }
    /// <summary>
    /// Same effect as the fast branch of TEST_3BATTLE_SPEED_AUTO.
    /// </summary>
    void battle_speed_up()
    {
        Time.timeScale = 3;
        battle_speed_onoff_button[0].interactable = true;
        battle_speed_onoff_button[1].interactable = false;
    }
    void battle_speed_back()
    {
        Time.timeScale = 1;
        battle_speed_onoff_button[0].interactable = false;
        battle_speed_onoff_button[1].interactable = true;
    }
    /// <summary>
    /// Marks the speed pass as owned, locks its shop button and saves. No currency is checked here.
    /// </summary>
    public void TEST_SHOP_3BATTLE_PERCHASE()
    {
        player_3battle_on = true;
        On_Shop_button_Ctrl();
        On_Sound_Effect(2);
        Player_Save_Func();
    }

    /// <summary>
    /// Hides every weapon model, then shows one by equipped level. Levels 15 or lower use model 0,
    /// 16 to 30 use model 1, and 31 to 40 use model 2 plus a per-level effect. Above 40, no model
    /// is shown.
    /// </summary>
    public void player_weapone_set()
	{
		for (int i = 0; i < player_weapone_Obj.Length; i++)
		{
            player_weapone_Obj[i].SetActive(false);
        }

        if (equip_weapone_lv <= 15)
		{
            player_weapone_Obj[0].SetActive(true);
        }
        else if (equip_weapone_lv <= 30)
        {
            player_weapone_Obj[1].SetActive(true);
        }
        else if (equip_weapone_lv <= 40)
        {
            player_weapone_Obj[2].SetActive(true);
            for (int i = 0; i < player_weapone_effect_Obj.Length; i++)
            {
                player_weapone_effect_Obj[i].SetActive(false);
            }
            // The effect index is level − 31, so level 35 selects effect 4. Levels 31 to 40 need
            // at least 10 effect objects, and the selected one has its mesh effect refreshed after
            // it is activated.
            player_weapone_effect_Obj[equip_weapone_lv - 31].SetActive(true);
            player_weapone_effect_Obj[equip_weapone_lv - 31].GetComponent<PSMeshRendererUpdater>().UpdateMeshEffect();
        }
    }
    /// <summary>
    /// Plays only when effect sound is turned on, so muting effects also mutes failures.
    /// </summary>
    public void OnPlay_Fail_sound()
    {
        if (effect_audio_On)
        {
            fail_audio_sourse_obj.Play();
        }
    }
    /// <summary>
    /// Only sets the text and opens the popup. Nothing here closes it.
    /// </summary>
    public void OnPopup_Guide(string text)
	{
        Popup_guide_Text.text = text;
        Popup_guide_Obj.SetActive(true);
	}
    public void Weapone_upgrade_back_effect_off()
    {
        for (int i = 0; i < Upgrade_Effect.Length; i++)
		{
            Upgrade_Effect[i].SetActive(false);
        }
    }
    /// <summary>
    /// Opens a fixed web address through Unity's Application.OpenURL.
    /// </summary>
    public void Cafe_link_open()
	{
        Application.OpenURL("https://cafe.example/community");
	}
    /// <summary>
    /// Shows the highest floor reached, followed by a fixed suffix.
    /// </summary>
    public void Top_Level_view()
    {
        Top_Lv_Text.text = player_top_lv.ToString() + "층";
    }




    /// <summary>
    /// sel 1 toggles music, and any other value toggles effect sounds. Each choice is stored in
    /// PlayerPrefs under its own key as 0 or 1.
    /// </summary>
    public void OnAudio_Sel(int sel)
    {
		if (sel == 1)
		{
			if (main_audio_On)
			{
                main_audio_sel_Button[0].interactable = false;
                main_audio_sel_Button[1].interactable = true;
                main_audio_On = false;
                PlayerPrefs.SetInt("main_audio_On", 0);
				// Turning music off stops every source that is playing, not only the current
				// track.
				for (int i = 0; i < main_audio_sourse_obj.Length; ++i)
				{
                    if (main_audio_sourse_obj[i].isPlaying)
                    {
                        main_audio_sourse_obj[i].Stop();
                    }
                }
            }
			else
			{
                // Turning music on restarts only the source at position_battle, so that index must
                // be valid for main_audio_sourse_obj.
                main_audio_sourse_obj[position_battle].Play();
                main_audio_sel_Button[0].interactable = true;
                main_audio_sel_Button[1].interactable = false;
                main_audio_On = true;
                PlayerPrefs.SetInt("main_audio_On", 1);
            }
		}
		else
		{
			if (effect_audio_On)
			{
                effect_audio_sel_Button[0].interactable = false;
                effect_audio_sel_Button[1].interactable = true;
                effect_audio_On = false;
                PlayerPrefs.SetInt("effect_audio_On", 0);

            }
			else
			{
                effect_audio_sel_Button[0].interactable = true;
                effect_audio_sel_Button[1].interactable = false;
                effect_audio_On = true;
                PlayerPrefs.SetInt("effect_audio_On", 1);
            }
		}
        // PlayerPrefs.Save writes the changed keys to disk right away instead of waiting for the
        // app to quit.
        PlayerPrefs.Save();
	}

    /// <summary>
    /// Only disables buttons and shows check marks for owned passes, and never re-enables them.
    /// With the speed pass, buttons 0 and 2 are locked and checks 0 and 2 are shown, plus button
    /// and check 1 if ads are also removed. With only ad removal, buttons 0 and 1 are locked and
    /// check 1 is shown. It ends by refreshing the weight display.
    /// </summary>
    public void On_Shop_button_Ctrl()
    {
        if(player_3battle_on)
		{
            shop_buy_button[2].interactable = false;
            Checker_Obj[2].SetActive(true);
            if (player_add_remove_on)
            {
                shop_buy_button[1].interactable = false;
                Checker_Obj[1].SetActive(true);
            }
            Checker_Obj[0].SetActive(true);
            shop_buy_button[0].interactable = false;
        }
        else if (player_add_remove_on)
		{
            shop_buy_button[0].interactable = false;
            shop_buy_button[1].interactable = false;
            Checker_Obj[1].SetActive(true);
        }
        Weight_Cul();
    }
    /// <summary>
    /// Hides the banner at once, then locks the shop buttons and saves the flag so ad removal is
    /// kept.
    /// </summary>
    public void On_Add_Remove_Ctrl()
	{
        player_add_remove_on = true;
        ad_banner.HideBanner();
        On_Shop_button_Ctrl();
        On_Sound_Effect(2);
        Player_Save_Func();
    }
    /// <summary>
    /// item is the jewel kind (1 to 5 from the roll), so jewel_option_Img must have an entry at
    /// that index. The name, info text and grade label are built from the kind, option and level.
    /// </summary>
    public void OnGUI_Jewerly_Get(int item, int option_sel, int option_lv)
    {
        jewerly_get_Img.sprite = jewerly_option_Img[item];
        jewerly_get_name_Text.text = Option_name_return_jewerly(item, option_sel);
        jewerly_get_info_Text.text = Option_info_return_jewerly(option_sel, option_lv);
        jewerly_get_lv_grade_Text.text = "등급:" + option_lv.ToString();
    }



    /// <summary>
    /// Clearing first keeps exactly one record in the list. It is serialized with LitJson and
    /// overwrites the file each time.
    /// </summary>
    public void Upgrade_weapone_Save_Func()
    {
        Upgrade_Weapone_data.Clear();

        Upgrade_Weapone_data.Add(new Upgrade_Weapone(weapone_nagu_max_Result, weapone_att_max_Result, weapone_att_min_Result, weapone_att_spd_Result, weapone_lv, weapone_lv_max, weapone_grade, weapone_nagu_max
            , weapone_nagu, weapone_att_result, weapone_att_max, weapone_att_min, weapone_att_spd, weapone_option_sel, weapone_option_power, weapone_option_lv
            , weapone_socket, weapone_socket_power_sel, weapone_socket_lv, weapone_broken));

        Debug.Log("업그레이드 무기 데이터 저장 완료");

        JsonData json = JsonMapper.ToJson(Upgrade_Weapone_data);
        //write
        File.WriteAllText(Application.persistentDataPath + "UpgradeWeapone.json", json.ToString());
    }
    public void Upgrade_weapone_Load_Func()
    {
        Debug.Log("업그레이드 무기 데이터 불러오기 시작");
        StartCoroutine(Upgrade_weapone_Load_Co());
    }
    /// <summary>
    /// StartCoroutine runs this body up to its first yield right away, so the file is read and
    /// parsed before Upgrade_weapone_Load_Func returns. If the file is missing, File.ReadAllText
    /// throws and parsing never runs.
    /// </summary>
    IEnumerator Upgrade_weapone_Load_Co()
    {
        JsonData upgrade_weaponeData = JsonMapper.ToObject(File.ReadAllText(Application.persistentDataPath + "UpgradeWeapone.json"));

        Upgrade_weapone_parsing(upgrade_weaponeData);

        Debug.Log("업그레이드 무기 데이터 불러오기 완료");
        yield return null;
    }
    /// <summary>
    /// Reads record 0. Each (int) or (bool) cast needs the stored JSON value to be of that exact
    /// type. Array loops use the lengths of the fields in memory, so the file needs at least that
    /// many entries, and any extra entries are ignored.
    /// </summary>
    public void Upgrade_weapone_parsing(JsonData upgrade_weaponeData)
    {
        weapone_nagu_max_Result = (int)upgrade_weaponeData[0]["weapone_nagu_max_Result"];
        weapone_att_max_Result = (int)upgrade_weaponeData[0]["weapone_att_max_Result"];
        weapone_att_min_Result = (int)upgrade_weaponeData[0]["weapone_att_min_Result"];
        // Speed values are read as text, parsed and multiplied by 0.001, so a stored 1500 becomes
        // 1.5.
        weapone_att_spd_Result = (float.Parse((upgrade_weaponeData[0]["weapone_att_spd_Result"]).ToString())) * 0.001f;

        weapone_lv = (int)upgrade_weaponeData[0]["weapone_lv"];
        weapone_lv_max = (int)upgrade_weaponeData[0]["weapone_lv_max"];
        weapone_grade = (int)upgrade_weaponeData[0]["weapone_grade"];
        weapone_nagu_max = (int)upgrade_weaponeData[0]["weapone_nagu_max"];
        weapone_nagu = (int)upgrade_weaponeData[0]["weapone_nagu"];
        // The attack result uses a 0.01 factor instead, so a stored 250 becomes 2.5.
        weapone_att_result = (float.Parse((upgrade_weaponeData[0]["weapone_att_result"]).ToString())) * 0.01f;
        weapone_att_max = (int)upgrade_weaponeData[0]["weapone_att_max"];
        weapone_att_min = (int)upgrade_weaponeData[0]["weapone_att_min"];
        weapone_att_spd = (float.Parse((upgrade_weaponeData[0]["weapone_att_spd"]).ToString())) * 0.001f;

        for (int i = 0; i < weapone_option_sel.Length; i++)
        {
            weapone_option_sel[i] = (int)upgrade_weaponeData[0]["weapone_option_sel"][i];
        }
        for (int i = 0; i < weapone_option_power.Length; i++)
        {
            // Option power uses the same 0.001 factor as speed.
            weapone_option_power[i] = (float.Parse((upgrade_weaponeData[0]["weapone_option_power"][i]).ToString())) * 0.001f;
        }
        for (int i = 0; i < weapone_option_lv.Length; i++)
        {
            weapone_option_lv[i] = (int)upgrade_weaponeData[0]["weapone_option_lv"][i];
        }

        for (int i = 0; i < weapone_socket.Length; i++)
        {
            weapone_socket[i] = (int)upgrade_weaponeData[0]["weapone_socket"][i];
        }
        for (int i = 0; i < weapone_socket_power_sel.Length; i++)
        {
            weapone_socket_power_sel[i] = (int)upgrade_weaponeData[0]["weapone_socket_power_sel"][i];
        }
        for (int i = 0; i < weapone_socket_lv.Length; i++)
        {
            weapone_socket_lv[i] = (int)upgrade_weaponeData[0]["weapone_socket_lv"][i];
        }

        weapone_broken = (bool)upgrade_weaponeData[0]["weapone_broken"];

        // Called after every field is set so the upgrade screen shows the loaded weapon.
        OnGUI_weapone_upgrade();

    }


    /// <summary>
    /// Same single-record overwrite as the upgrade save. This record has no level cap and no broken
    /// flag.
    /// </summary>
    public void Equip_weapone_Save_Func()
    {
        Equip_Weapone_data.Clear();

        Equip_Weapone_data.Add(new Equip_Weapone(equip_weapone_nagu_max_Result, equip_weapone_att_max_Result, equip_weapone_att_min_Result, equip_weapone_att_spd_Result, equip_weapone_lv, equip_weapone_grade, equip_weapone_nagu_max
            , equip_weapone_nagu, equip_weapone_att_result, equip_weapone_att_max, equip_weapone_att_min, equip_weapone_att_spd, equip_weapone_option_sel, equip_weapone_option_power, equip_weapone_option_lv
            , equip_weapone_socket, equip_weapone_socket_power_sel, equip_weapone_socket_lv));

        Debug.Log("장착 무기 데이터 저장 완료");

        JsonData json = JsonMapper.ToJson(Equip_Weapone_data);
        //write
        File.WriteAllText(Application.persistentDataPath + "EquipWeapone.json", json.ToString());
    }
    public void Equip_weapone_Load_Func()
    {
        Debug.Log("장착 무기 데이터 불러오기 시작");
        StartCoroutine(Equip_weapone_Load_Co());
    }
    IEnumerator Equip_weapone_Load_Co()
    {
        JsonData equip_weaponeData = JsonMapper.ToObject(File.ReadAllText(Application.persistentDataPath + "EquipWeapone.json"));

        Equip_weapone_parsing(equip_weaponeData);

        Debug.Log("장착 무기 데이터 불러오기 완료");
        yield return null;
    }
    /// <summary>
    /// Mirrors Upgrade_weapone_parsing for the equipped weapon, with the same 0.001 and 0.01
    /// factors and the same array length rules. It ends by refreshing the equipped weapon display.
    /// </summary>
    public void Equip_weapone_parsing(JsonData equip_weaponeData)
    {
        equip_weapone_nagu_max_Result = (int)equip_weaponeData[0]["equip_weapone_nagu_max_Result"];
        equip_weapone_att_max_Result = (int)equip_weaponeData[0]["equip_weapone_att_max_Result"];
        equip_weapone_att_min_Result = (int)equip_weaponeData[0]["equip_weapone_att_min_Result"];
        equip_weapone_att_spd_Result = (float.Parse((equip_weaponeData[0]["equip_weapone_att_spd_Result"]).ToString())) * 0.001f;

        equip_weapone_lv = (int)equip_weaponeData[0]["equip_weapone_lv"];
        equip_weapone_grade = (int)equip_weaponeData[0]["equip_weapone_grade"];
        equip_weapone_nagu_max = (int)equip_weaponeData[0]["equip_weapone_nagu_max"];
        equip_weapone_nagu = (int)equip_weaponeData[0]["equip_weapone_nagu"];
        equip_weapone_att_result = (float.Parse((equip_weaponeData[0]["equip_weapone_att_result"]).ToString())) * 0.01f;
        equip_weapone_att_max = (int)equip_weaponeData[0]["equip_weapone_att_max"];
        equip_weapone_att_min = (int)equip_weaponeData[0]["equip_weapone_att_min"];
        equip_weapone_att_spd = (float.Parse((equip_weaponeData[0]["equip_weapone_att_spd"]).ToString())) * 0.001f;

        for (int i = 0; i < equip_weapone_option_sel.Length; i++)
        {
            equip_weapone_option_sel[i] = (int)equip_weaponeData[0]["equip_weapone_option_sel"][i];
        }
        for (int i = 0; i < equip_weapone_option_power.Length; i++)
        {
            equip_weapone_option_power[i] = (float.Parse((equip_weaponeData[0]["equip_weapone_option_power"][i]).ToString())) * 0.001f;
        }
        for (int i = 0; i < equip_weapone_option_lv.Length; i++)
        {
            equip_weapone_option_lv[i] = (int)equip_weaponeData[0]["equip_weapone_option_lv"][i];
        }

        for (int i = 0; i < equip_weapone_socket.Length; i++)
        {
            equip_weapone_socket[i] = (int)equip_weaponeData[0]["equip_weapone_socket"][i];
        }
        for (int i = 0; i < equip_weapone_socket_power_sel.Length; i++)
        {
            equip_weapone_socket_power_sel[i] = (int)equip_weaponeData[0]["equip_weapone_socket_power_sel"][i];
        }
        for (int i = 0; i < equip_weapone_socket_lv.Length; i++)
        {
            equip_weapone_socket_lv[i] = (int)equip_weaponeData[0]["equip_weapone_socket_lv"][i];
        }

        OnGUI_equip_weapone();
    }



    /// <summary>
    /// Saves the three collection arrays as one record, overwriting DogamWeapone.json.
    /// </summary>
    public void Dogam_weapone_Save_Func()
    {
        Dogam_Weapone_data.Clear();
        Dogam_Weapone_data.Add(new Dogam_Weapone(dogam_info, dogam_on, dogam_boksa_check));
        Debug.Log("도감 무기 데이터 저장 완료");

        JsonData json = JsonMapper.ToJson(Dogam_Weapone_data);
        //write
        File.WriteAllText(Application.persistentDataPath + "DogamWeapone.json", json.ToString());

    }
    public void Dogam_weapone_Load_Func()
    {
        Debug.Log("도감 무기 데이터 불러오기 시작");
        StartCoroutine(Dogam_weapone_Load_Co());
    }
    IEnumerator Dogam_weapone_Load_Co()
    {
        JsonData dogam_weaponeData = JsonMapper.ToObject(File.ReadAllText(Application.persistentDataPath + "DogamWeapone.json"));

        Dogam_weapone_parsing(dogam_weaponeData);

        Debug.Log("도감 무기 데이터 불러오기 완료");
        yield return null;
    }
    /// <summary>
    /// Fills the collection arrays by their lengths in memory. Info entries are read as text, and
    /// the two flag arrays need real JSON booleans. No screen is refreshed here.
    /// </summary>
    public void Dogam_weapone_parsing(JsonData dogam_weaponeData)
    {
        for (int i = 0; i < dogam_info.Length; i++)
        {
            dogam_info[i] = (dogam_weaponeData[0]["dogam_info"][i]).ToString();
        }
        for (int i = 0; i < dogam_on.Length; i++)
        {
            dogam_on[i] = (bool)dogam_weaponeData[0]["dogam_on"][i];
        }
        for (int i = 0; i < dogam_boksa_check.Length; i++)
        {
            dogam_boksa_check[i] = (bool)dogam_weaponeData[0]["dogam_boksa_check"][i];
        }



    }



    /// <summary>
    /// Called after every jewel slot change, so the file follows the three slot arrays together.
    /// </summary>
    public void Jewerly_Save_Func()
    {
        Jewerly_data.Clear();
        Jewerly_data.Add(new Jewerly(item_sel, item_option_sel, item_option_lv));
        Debug.Log("보석 데이터 저장 완료");

        JsonData json = JsonMapper.ToJson(Jewerly_data);
        //write
        File.WriteAllText(Application.persistentDataPath + "Jewerly.json", json.ToString());

    }
    /// <summary>
    /// Same entry pattern as the other loaders: it logs, then starts the coroutine.
    /// </summary>
    public void Jewerly_Load_Func()
    {
        Debug.Log("보석 데이터 불러오기 시작");
        StartCoroutine(Jewerly_Load_Co());
    }
}
