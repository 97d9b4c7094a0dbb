/*
 * Runs the timed combat loop and the rewards and shop actions of the game manager.
 * OnBattle_Monster_ATK repeats monster strikes until gameover is set or monster_hp reaches 0. Each
 * strike subtracts player_hp at once and then starts OnBattle_Player_hit to show the number and
 * handle death. Skill 21 can also launch a player counterattack with its own hit and drain
 * coroutines. All of these share player_hp, player_mp, the skill_sel_on flags with their
 * skill_sel_on_lv levels, and rotating text-slot counters. Battle_Clear and Battle_UI_close end a
 * battle by stopping every coroutine and setting gameover; the reward and purchase methods refresh
 * the UI and then save.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

using Spine.Unity;

public partial class J_GameManager : MonoBehaviour, IStoreListener {

    #region IEnumerator

    /// <summary>
    /// Loops once per monster strike. Both cri and damage are reset on every pass.
    /// </summary>
    private IEnumerator OnBattle_Monster_ATK(){ 
        bool cri = false;
        int damage = 0;
        // A stun delays only the next strike by one second and is then cleared.
        while(!gameover && monster_hp > 0){
            if(monster_stun){yield return new WaitForSeconds(1);
            monster_stun = false;}
            Debug.Log("몬스터가 공격!");
            monster_anim[monster_num].SetTrigger("att1");
            // Random.Range with ints excludes the upper bound, so the crit roll is 1..99 and the
            // damage is monster_power up to 20% more, minus one. For example, power 100 gives
            // 100..119, and a crit doubles that to 200..238.
            if(UnityEngine.Random.Range(1,100) <= monster_cri){cri = true; damage = UnityEngine.Random.Range(monster_power,monster_power + (int)(monster_power * 0.2f));damage = damage*2;}
            else{cri = false; damage = UnityEngine.Random.Range(monster_power,monster_power + (int)(monster_power * 0.2f));}

            // Skills 22 and 21 exclude each other, and 22 is checked first. Skill 22 cuts damage
            // only while HP is at or below half of max, by level × 1.4 percent: level 10 turns 100
            // into 86.
            if(skill_sel_on[22]){
                if((float)player_hp / player_hp_max_Result <= 0.5f){
                    damage = damage - (int)(damage * skill_sel_on_lv[22] * 1.4f * 0.01f);player_hp = player_hp - damage;
                    Debug.Log("단단함!!");
                }    
                else{player_hp = player_hp - damage;}
            }// 단단함
            else if(skill_sel_on[21]){ // 은신
                // The proc chance is level × 0.4 percent, using strict less-than on 1..100. On a
                // proc the hit is cut to 20% (100 becomes 20) and costs 10 MP, which can go below
                // zero until OnGUI_Battle_Player_info floors it. The player then strikes back
                // inside this same loop.
                if(UnityEngine.Random.Range(1,101) < skill_sel_on_lv[21]*0.4f){
                    damage = (int)(damage - damage*0.8f);player_hp = player_hp - damage;player_mp = player_mp - 10;
                    bool cri_p = false; int damage_p = 0;
                    // The counter damage is a weapon roll from min to max inclusive. A crit
                    // doubles it, adds player_cri_plus_rate percent of the doubled value, then
                    // adds the flat player_cri_plus_damage.
                    if(UnityEngine.Random.Range(1,101) <= player_cri){cri_p = true; damage_p = UnityEngine.Random.Range(equip_weapone_att_min_Result,equip_weapone_att_max_Result+1);damage_p = damage_p*2;
                    damage_p = damage_p + (int)(damage_p * player_cri_plus_rate * 0.01f) + player_cri_plus_damage;}
                    else{cri_p = false; damage_p = UnityEngine.Random.Range(equip_weapone_att_min_Result,equip_weapone_att_max_Result+1);}

                    // Skills 6, 7 and 8 share skill_6_8_hit_count, which stops growing at 9, so
                    // their stacking effects end after 9 counted hits in total.
                    if(skill_sel_on[6] && skill_6_8_hit_count < 9){skill_6_8_hit_count++;equip_weapone_att_spd_Result += (equip_weapone_att_spd*skill_sel_on_lv[6]*0.7f*0.01f);}// 연타
                    // Skill 7 adds damage that scales with the current stack count. Weapon max
                    // 1000, level 10 and 3 stacks add 1000 × 10 × 0.007 × 3 = 210.
                    if(skill_sel_on[7]){if(skill_6_8_hit_count < 9){skill_6_8_hit_count++;}damage_p += (int)(equip_weapone_att_max_Result*skill_sel_on_lv[7]*0.7f*0.01f * skill_6_8_hit_count);}// 검기
                    // The crit bonus is truncated, so levels below 9 add nothing. The raise is
                    // written straight into player_cri, so it accumulates.
                    if(skill_sel_on[8] && skill_6_8_hit_count < 9){skill_6_8_hit_count++;player_cri += (int)(skill_sel_on_lv[8]*0.12f);}// 암살

                    Debug.Log("캐릭터가 공격!");
                    // Skill 18 multiplies the damage by level × 1.2: 100 at level 5 becomes 600.
                    // On a crit this is doubled once more, on top of the earlier crit doubling.
                    // The flag is then cleared, so it fires once, and its MP cost of level × 10 is
                    // floored at 0.
                    if(skill_sel_on[18]){
                        if(cri_p){damage_p = (int)((damage_p * skill_sel_on_lv[18] * 120 * 0.01f) * 2);}
                        else{damage_p = (int)(damage_p * skill_sel_on_lv[18] * 120 * 0.01f);}
                        skill_sel_on[18] = false;player_mp = player_mp - (skill_sel_on_lv[18]*10); if(player_mp < 0){player_mp = 0;}
                        // This pause holds the whole monster loop for 3 seconds before the counter
                        // lands.
                        yield return new WaitForSeconds (3);
                    }//화염의 검
                    player_anim[0].SetTrigger("att3");

                    // Skill 10 gives a chance of level × 0.8 + 1 percent to land the counter
                    // twice, 0.1 s apart. Each landing runs its own drain coroutines.
                    if(skill_sel_on[10]){
                        if(UnityEngine.Random.Range(1,101) < (skill_sel_on_lv[10]*0.8f+1)){
                            StartCoroutine(OnBattle_Monster_hit(damage_p,cri_p));// 몬스터 HP 가감
                            if(player_drain_num != 0 || player_drain_rate != 0){StartCoroutine(Player_Drain(damage_p));}//흡혈
                            if(player_drain_mana_num != 0){StartCoroutine(Player_Drain_Mana(damage_p));}//흡정
                            yield return new WaitForSeconds (0.1f);
                            player_anim[0].SetTrigger("att1");
                            if(effect_audio_On){weapone_audio_sourse_obj[0].Play();}
                            StartCoroutine(OnBattle_Monster_hit(damage_p,cri_p));// 몬스터 HP 가감
                            
                            if(player_drain_num != 0 || player_drain_rate != 0){StartCoroutine(Player_Drain(damage_p));}//흡혈
                            if(player_drain_mana_num != 0){StartCoroutine(Player_Drain_Mana(damage_p));}//흡정
                        }
                        else{
                            StartCoroutine(OnBattle_Monster_hit(damage_p,cri_p));// 몬스터 HP 가감
                            if(player_drain_num != 0 || player_drain_rate != 0){StartCoroutine(Player_Drain(damage_p));}//흡혈
                            if(player_drain_mana_num != 0){StartCoroutine(Player_Drain_Mana(damage_p));}//흡정
                        }
                    }// 질풍
                    else{
                        StartCoroutine(OnBattle_Monster_hit(damage_p,cri_p));// 몬스터 HP 가감
                        if(player_drain_num != 0 || player_drain_rate != 0){StartCoroutine(Player_Drain(damage_p));}//흡혈
                        if(player_drain_mana_num != 0){StartCoroutine(Player_Drain_Mana(damage_p));}//흡정
                    }
                    
                }
                else{player_hp = player_hp - damage;}
            }// 은신
            else{player_hp = player_hp - damage;}
            // player_hp was already reduced above. This coroutine only displays the number, using
            // the monster's crit flag, and checks for death.
            StartCoroutine(OnBattle_Player_hit(damage,cri));//캐릭터 피격 & 체력 감지
            // The delay is 1 / (1.5 − 1.5 × level × 0.006) seconds. Level 10 gives 1/1.41, about
            // 0.709 s, against the default 0.667 s, which is 1/1.5.
            if (skill_sel_on[3]){yield return new WaitForSeconds (1/(1.5f - 1.5f * skill_sel_on_lv[3] * 0.6f*0.01f));}
            else{yield return new WaitForSeconds (0.6666667f);}
        }
        yield return new WaitForSeconds (1);
    }//배틀중 몬스터의 공격

    /// <summary>
    /// The 0.35 s wait lets the hit land after the monster's attack trigger. Display slots come
    /// from a ring of 10 texts indexed by player_hit_count.
    /// </summary>
    private IEnumerator OnBattle_Player_hit(int damage, bool cri){
        yield return new WaitForSeconds (0.35f);
        player_anim[0].SetTrigger("hit");
        StartCoroutine(Player_hit_panel());

        // Switching the text off and then on restarts it even if that slot is still shown from an
        // earlier hit.
        player_hit_Text[player_hit_count].gameObject.SetActive(false);
        player_hit_Text[player_hit_count].gameObject.SetActive(true);

        if(cri){
            player_hit_Text[player_hit_count].fontSize = 40;
            player_hit_Text[player_hit_count].fontStyle = FontStyle.BoldAndItalic;
            player_hit_Text[player_hit_count].color = new Color (0.807843137f,0.478431373f,0.039215686f,1);
            player_hit_Text[player_hit_count].text = damage.ToString("#,##0");
        }
        else{
            player_hit_Text[player_hit_count].fontSize = 30;
            player_hit_Text[player_hit_count].fontStyle = FontStyle.Normal;
            player_hit_Text[player_hit_count].color = new Color (0.807843137f,0.039215686f,0.039215686f,1);
            player_hit_Text[player_hit_count].text = damage.ToString("-#,##0");
        }
        // The slot is kept before the counter advances, so the hide at the end clears this slot
        // even if other hits have moved the counter since.
        int hit_slot = player_hit_count; // 이번에 보여준 칸
        player_hit_count++;
        if(player_hit_count>9){
            player_hit_count = 0;
        }
        OnGUI_Battle_Player_info();

        // Skill 23 revives once with level × 2 percent of max HP, for example 1000 HP at max 5000
        // and level 10, and clears its own flag. Without it, gameover is set, which ends the
        // monster and MP loops. After 1.5 s the battle is cleared, gameover is reset, and weapon
        // durability drops.
        if(player_hp <= 0){        
            if(skill_sel_on[23]){
                player_hp = (int)(player_hp_max_Result * skill_sel_on_lv[23] * 2 * 0.01f);skill_sel_on[23] = false;
                OnGUI_Battle_Player_info();
            }// 죄악의 인장
            else{
                if(effect_audio_On){battle_clear_audio_sourse_obj[0].Play();}
                player_anim[0].SetTrigger("die"); gameover = true;
                // The counter stops at 10.
                if(add_reward_battle_count < 10){add_reward_battle_count ++;}
                yield return new WaitForSeconds (1.5f); position_battle = 0; Battle_Clear();
                if(battle_sel){battle_sel = false;} gameover = false;
                Player_Weapon_nagu_Minus();
            }// 일반
        }//캐릭터 사망
        else{
            // This applies only when the player survived. On a 10% roll, skill 20 heals level ×
            // 0.3 percent of max HP, capped at max.
            if(skill_sel_on[20]){
                if(UnityEngine.Random.Range(1,101) <= 10){
                    player_hp = player_hp + (int)(player_hp_max_Result * skill_sel_on_lv[20] * 0.3f* 0.01f);
                    if(player_hp > player_hp_max_Result){player_hp = player_hp_max_Result;}
                }
                OnGUI_Battle_Player_info();
            }// 선혈의 갈망
        }

        yield return new WaitForSeconds (0.5f);

        player_hit_Text[hit_slot].gameObject.SetActive(false);
    }//캐릭터 피격
    
    /// <summary>
    /// The loop stops once gameover is set, and Battle_Clear also stops it through
    /// StopAllCoroutines.
    /// </summary>
    private IEnumerator Player_Recu_mp(){//배틀중 플레이어 자연 MP 회복
        while(!gameover){
            // MP regenerates every 0.2 s by 1 plus the truncated mana drain rate, and is capped at
            // player_mp_max_Result.
            player_mp += 1 + (int)player_drain_mana_rate; 
            if(player_mp >= player_mp_max_Result){player_mp = player_mp_max_Result;}
            Debug.Log("기력 : "+player_mp);
            OnGUI_Battle_Player_info();
            yield return new WaitForSeconds (0.2f);
        }
    }

    private IEnumerator Player_hit_panel(){//배틀중 몬스터 공격시 카메라 패널
        player_hit.SetActive(true);
        yield return new WaitForSeconds(0.1f);
        player_hit.SetActive(false);
    }

    /// <summary>
    /// The heal is damage × player_drain_rate percent plus player_drain_num, truncated and at least
    /// 1. For example, damage 500, rate 5 and num 10 heal 35. Results use a 10-slot text ring like
    /// the hit display.
    /// </summary>
    private IEnumerator Player_Drain(int damage){ // 배틀 중 흡혈
        int drain_Result = 0;
        yield return new WaitForSeconds (0.1f);
        drain_Result = (int)(damage * player_drain_rate * 0.01f + player_drain_num);  
        if(drain_Result < 1){drain_Result = 1;}
        player_drain_Text[player_drain_count].gameObject.SetActive(true);
        player_drain_Text[player_drain_count].text = "+" + drain_Result.ToString("#,##0");
        player_hp += drain_Result;
        if(player_hp > player_hp_max_Result){player_hp=player_hp_max_Result;}
        OnGUI_Battle_Player_info();
        int drain_slot = player_drain_count; // 이번에 보여준 칸
        player_drain_count ++;
        if(player_drain_count>9){player_drain_count=0;}
        yield return new WaitForSeconds (0.5f);
        // This hides the slot this call showed, kept before the counter advanced.
        player_drain_Text[drain_slot].gameObject.SetActive(false);
    }

    /// <summary>
    /// The damage argument is not used. The MP gain is the flat player_drain_mana_num, raised to at
    /// least 1.
    /// </summary>
    private IEnumerator Player_Drain_Mana(int damage){ // 배틀 중 흡정
        int drain_Mana_Result = 0;
        yield return new WaitForSeconds (0.1f);
        drain_Mana_Result = player_drain_mana_num;  
        if(drain_Mana_Result < 1){drain_Mana_Result = 1;}
        player_drain_mana_Text[player_drain_mana_count].gameObject.SetActive(true);
        player_drain_mana_Text[player_drain_mana_count].text = "+" + drain_Mana_Result.ToString("#,##0");
        player_mp += drain_Mana_Result;
        if(player_mp > player_mp_max_Result){player_mp=player_mp_max_Result;}
        OnGUI_Battle_Player_info();
        int drain_slot = player_drain_mana_count; // 이번에 보여준 칸
        player_drain_mana_count ++;
        if(player_drain_mana_count>9){player_drain_mana_count=0;}
        yield return new WaitForSeconds (0.5f);
        player_drain_mana_Text[drain_slot].gameObject.SetActive(false);
    }

    /// <summary>
    /// While a countdown is already running, another use only resets the timer to 5, so two control
    /// coroutines never run together.
    /// </summary>
    public void OnClicked_Spd_potion(){//스피드포션 사용
        if(battle_spd_potion_time > 1){battle_spd_potion_time = 5; return;}
        else{battle_spd_potion_time = 5; StartCoroutine(SPD_Potion_Ctrl());}
    }

    /// <summary>
    /// The timer counts 5 down to 1 one second at a time, which is 4 passes, about 4 seconds. A
    /// reset to 5 during the run extends it. The 0.5 speed value is held the whole time and cleared
    /// after.
    /// </summary>
    private IEnumerator SPD_Potion_Ctrl(){
        player_speed_up_Obj.SetActive(true);
        while(battle_spd_potion_time > 1){
            battle_spd_potion_time --; battle_spd_potion_spd = 0.5f;
            yield return new WaitForSeconds (1);
        }
        battle_spd_potion_spd = 0;
        player_speed_up_Obj.SetActive(false);
    }

    #endregion// 배틀 IEnumerator

    #region OnGUI
   
    /// <summary>
    /// This is the only place that floors negative HP and MP to 0, and it does so before the bars
    /// and texts are drawn.
    /// </summary>
    private void OnGUI_Battle_Player_info(){ // 생존 정보
        if(player_hp < 0){player_hp = 0;} if(player_mp < 0){player_mp = 0;}
        player_hp_Img.fillAmount = (float)player_hp/player_hp_max_Result;
        player_mp_Img.fillAmount = (float)player_mp/player_mp_max_Result;
        player_hp_Text.text = player_hp + "/" + player_hp_max_Result;
        player_mp_Text.text = player_mp + "/" + player_mp_max_Result;
    }//플레이어 생존 정보

    private void OnGUI_Battle_Monster_info(){ // 생존 정보
        monster_hp_Img.fillAmount = (float)monster_hp/monster_hp_max;
    }
    #endregion//OnGUI

    #region OnClick
    /// <summary>
    /// Returns to the battle selection screen, stops the boss tracks and restarts the main music if
    /// it is enabled. Setting gameover keeps any loop that is checked later from continuing.
    /// </summary>
    public void Battle_Clear(){
        StopAllCoroutines();
        battle_speed_back();   // 배틀 종료이므로 배속을 원래상태로
        main_audio_sourse_obj[1].Stop();main_audio_sourse_obj[2].Stop();main_audio_sourse_obj[3].Stop();  // 모든 보스 노래 Off
        if(main_audio_On){main_audio_sourse_obj[0].Play();}//메인 노래 On

        Battle_play_UI.SetActive(false); 
        Battle_sel_UI.SetActive(true);
        Map_Obj[0].SetActive(false); // 배틀 필드
        Map_Obj[1].SetActive(false); // 배틀 필드

        player_Obj[0].SetActive(false); // 플레이어 오브젝트
        gameover = true;
        OnClicked_Warphole_button_setting();// 차원문 가능여부 세팅
        for(int i = 0; i < monster_Obj.Length; i++){
            monster_Obj[i].SetActive(false);
        }
    }//배틀 완료 후 기본 UI
    /// <summary>
    /// Does the same teardown as Battle_Clear, except it hides the selection screen too and leaves
    /// the audio alone.
    /// </summary>
    public void Battle_UI_close(){
        StopAllCoroutines();
        battle_speed_back();   // 배틀 종료이므로 배속을 원래상태로

        Battle_play_UI.SetActive(false); 
        Battle_sel_UI.SetActive(false);
        Map_Obj[0].SetActive(false); // 배틀 필드
        Map_Obj[1].SetActive(false); // 배틀 필드

        player_Obj[0].SetActive(false); // 플레이어 오브젝트
        gameover = true;
        OnClicked_Warphole_button_setting();// 차원문 가능여부 세팅
        for(int i = 0; i < monster_Obj.Length; i++){
            monster_Obj[i].SetActive(false);
        }
    }//배틀 닫기
    #endregion //OnClick

    #region IEnumerator

    /// <summary>
    /// Skill 13 adds a flat level × 4 EXP, and skill 14 raises the gain by level × 0.7 percent.
    /// </summary>
    private void Player_Exp_Up(int num){ // 플레이어 경험치 상승
        if(skill_sel_on[13]){player_exp = player_exp + (skill_sel_on_lv[13]*4);} // 경험치상승
        if(skill_sel_on[14]){num = num + (int)(num * skill_sel_on_lv[14]*0.7f*0.01f);} // 효율극대화
        player_exp = player_exp + num;
        // Several level-ups can happen from one gain. Levels stop at 50.
        while(player_exp >= player_exp_max && player_lv < 50){
            // The surplus carries over after each level. Reaching level 2 gives max HP 1000 + 1 ×
            // 2 × 100 = 1200, max MP 98, and next EXP 400.
            player_exp = player_exp - player_exp_max;player_lv++;
            if(player_lv == 5){libu_panel.SetActive(true);}
            OnPopup_Guide("LEVEL UP!");
            // 플레이어 스탯 상승
            player_hp_max = 1000 + (player_lv - 1)*player_lv*100;
            player_mp_max = 94 + player_lv*2;
            player_exp_max = player_lv * player_lv * 100;
            // At level 50 the EXP is pinned to full and the loop ends, so the level is saved below.
            if(player_lv == 50){player_exp = player_exp_max; OnGUI_Player_info(); break;}
        }// 레벨업
        // This pins EXP at level 50 even when no level-up happened in this call.
        if(player_lv == 50){player_exp = player_exp_max;} 
        OnGUI_Player_info();
        Player_Save_Func();
    }//플레이어 경험치 상승 및 레벨업

    /// <summary>
    /// Drops come from a roll of 1..100. Counts come from 1..9, because the int upper bound is
    /// excluded. The pickup sound plays before any early return, so it plays even when nothing
    /// drops.
    /// </summary>
    private void Battle_item_in(int stage){ // 아이템 획득
        int item_ran = UnityEngine.Random.Range(1,101);
        int item_number = 0;
        //item_number 0(빈 칸) 1(빈 칸) 2(굴러다니는돌) 3(복구주문서) 4(재부여권) 5(입장권) 6(강화석) 
        int item_num = UnityEngine.Random.Range(1,10);int option_sel = 0;// 굴러다니는 돌 개수
        if(effect_audio_On){item_get_audio_sourse_obj.Play();}
        // With battle_sel, rolls 8..100 give item 6 and rolls 3..7 give item 7. Rolls 1..2 give
        // item 11 only on stage 4. Otherwise rolls 26+ give item 2, 16..25 give item 5, 9..15 give
        // item 3 and 6..8 give item 4. Rolls 1..5 give a stage-specific item 8, 9 or 10 on stages
        // 1 to 3, or nothing.
        if(battle_sel){// 몬스트 오름 1~1000
            if(item_ran > 7){item_number = 6;}
            else if(item_ran > 2){item_number = 7;}// 장신구
            else if(stage == 4){item_number = 11;}// 전설템재료
            else{return;}
        }else{
            if(item_ran > 25){item_number = 2;}
            else if(item_ran > 15){item_number = 5;}
            else if(item_ran > 8){item_number = 3;}
            else if(item_ran > 5){item_number = 4;}
            else if(stage == 1){item_number = 8;}
            else if(stage == 2){item_number = 9;}
            else if(stage == 3){item_number = 10;}
            else{return;}
        }

        // Display uses a 9-slot ring, 0..8, indexed by item_in_count, and restarts the slot the
        // same way as the hit texts.
        battle_item_in_Obj[item_in_count].SetActive(false);
        battle_item_in_Obj[item_in_count].SetActive(true);

        switch(item_number){
            case 2:// 굴러다니는돌
                battle_item_in_Text[item_in_count].text = "철조각" + " x" + item_num;
                player_jaryo = player_jaryo + item_num;
                player_item_get_Anim[2].Play(0);
                battle_item_in_Img[item_in_count].sprite = jaryo_Img[item_number];
                break;
            case 3: // 복구 주문서
                battle_item_in_Text[item_in_count].text = "복구주문서" + " x" + item_num;
                player_bokgu = player_bokgu + item_num;
                player_item_get_Anim[3].Play(0);
                battle_item_in_Img[item_in_count].sprite = jaryo_Img[item_number];
                break;
            case 4: // 옵션 재부여권
                battle_item_in_Text[item_in_count].text = "옵션 재부여권" + " x" + item_num;
                player_REoption = player_REoption + item_num; 
                player_item_get_Anim[4].Play(0);
                battle_item_in_Img[item_in_count].sprite = jaryo_Img[item_number];
                break;
            case 5: // 입장권
                battle_item_in_Text[item_in_count].text = "입장권" + " x" + item_num;
                player_ticket = player_ticket + item_num; 
                player_item_get_Anim[5].Play(0);
                battle_item_in_Img[item_in_count].sprite = jaryo_Img[item_number];
                break;
            case 6: // 강화석
                // Item 6 adds top_level on top of the rolled count.
                battle_item_in_Text[item_in_count].text = "보석조각" + " x" + (item_num + top_level);
                player_up_jaryo[0] = player_up_jaryo[0] + item_num + top_level;
                player_item_get_Anim[6].Play(0);
                battle_item_in_Img[item_in_count].sprite = jaryo_Img[item_number];
                break;
            case 7: // 악세서리
                // The option number from Get_Jewerly_ADD picks the name and sprite shown. No count
                // is added here and no pickup animation is played.
                option_sel = Get_Jewerly_ADD();
                switch(option_sel){
                    case 1:
                        battle_item_in_Text[item_in_count].text = "신의 자수정";
                        battle_item_in_Img[item_in_count].sprite = jewerly_option_Img[4];
                        break;
                    case 2:
                        battle_item_in_Text[item_in_count].text = "신의 루비";
                        battle_item_in_Img[item_in_count].sprite = jewerly_option_Img[1];
                        break;
                    case 3:
                        battle_item_in_Text[item_in_count].text = "신의 사파이어";
                        battle_item_in_Img[item_in_count].sprite = jewerly_option_Img[3];
                        break;
                    case 4:
                        battle_item_in_Text[item_in_count].text = "신의 토파즈";
                        battle_item_in_Img[item_in_count].sprite = jewerly_option_Img[5];
                        break;
                    case 5:
                        battle_item_in_Text[item_in_count].text = "빛바랜 토파즈";
                        battle_item_in_Img[item_in_count].sprite = jewerly_option_Img[5];
                        break;
                    case 6:
                        battle_item_in_Text[item_in_count].text = "찬란한 에메랄드";
                        battle_item_in_Img[item_in_count].sprite = jewerly_option_Img[2];
                        break;
                    case 7:
                        battle_item_in_Text[item_in_count].text = "찬란한 루비";
                        battle_item_in_Img[item_in_count].sprite = jewerly_option_Img[1];
                        break;
                    case 8:
                        battle_item_in_Text[item_in_count].text = "찬란한 사파이어";
                        battle_item_in_Img[item_in_count].sprite = jewerly_option_Img[3];
                        break;
                    case 9:
                        battle_item_in_Text[item_in_count].text = "응축된 자수정";
                        battle_item_in_Img[item_in_count].sprite = jewerly_option_Img[4];
                        break;
                    case 10:
                        battle_item_in_Text[item_in_count].text = "빛바랜 에메랄드";
                        battle_item_in_Img[item_in_count].sprite = jewerly_option_Img[2];
                        break;
                    case 11:
                        battle_item_in_Text[item_in_count].text = "반짝이는 토파즈";
                        battle_item_in_Img[item_in_count].sprite = jewerly_option_Img[5];
                        break;
                    case 12:
                        battle_item_in_Text[item_in_count].text = "반짝이는 자수정";
                        battle_item_in_Img[item_in_count].sprite = jewerly_option_Img[4];
                        break;
                    case 13:
                        battle_item_in_Text[item_in_count].text = "반짝이는 에메랄드";
                        battle_item_in_Img[item_in_count].sprite = jewerly_option_Img[2];
                        break;
                    case 14:
                        battle_item_in_Text[item_in_count].text = "반짝이는 사파이어";
                        battle_item_in_Img[item_in_count].sprite = jewerly_option_Img[3];
                        break;
                    case 15:
                        battle_item_in_Text[item_in_count].text = "광휘의 루비";
                        battle_item_in_Img[item_in_count].sprite = jewerly_option_Img[1];
                        break;
                    case 16:
                        battle_item_in_Text[item_in_count].text = "광휘의 사파이어";
                        battle_item_in_Img[item_in_count].sprite = jewerly_option_Img[3];
                        break;
                    case 17:
                        battle_item_in_Text[item_in_count].text = "섬뜩한 루비";
                        battle_item_in_Img[item_in_count].sprite = jewerly_option_Img[1];
                        break;
                    case 18:
                        battle_item_in_Text[item_in_count].text = "광휘의 자수정";
                        battle_item_in_Img[item_in_count].sprite = jewerly_option_Img[4];
                        break;
                    case 19:
                        battle_item_in_Text[item_in_count].text = "광휘의 에메랄드";
                        battle_item_in_Img[item_in_count].sprite = jewerly_option_Img[2];
                        break;
                    case 20:
                        battle_item_in_Text[item_in_count].text = "요정의 토파즈";
                        battle_item_in_Img[item_in_count].sprite = jewerly_option_Img[5];
                        break;
                    case 21:
                        battle_item_in_Text[item_in_count].text = "반사되는 사파이어";
                        battle_item_in_Img[item_in_count].sprite = jewerly_option_Img[3];
                        break;
                    case 22:
                        battle_item_in_Text[item_in_count].text = "투명한 자수정";
                        battle_item_in_Img[item_in_count].sprite = jewerly_option_Img[4];
                        break;
                    case 23:
                        battle_item_in_Text[item_in_count].text = "두겹의 토파즈";
                        battle_item_in_Img[item_in_count].sprite = jewerly_option_Img[5];
                        break;
                }
                break;

            // Items 8 to 11 each add exactly one to player_up_jaryo, at indexes 1 to 4.
            case 8: // 지도조각
                battle_item_in_Text[item_in_count].text = "지도조각";
                player_up_jaryo[1]++;
                player_item_get_Anim[7].Play(0);
                battle_item_in_Img[item_in_count].sprite = jaryo_Img[7];
                break;
            case 9: // 불사조의 깃털
                battle_item_in_Text[item_in_count].text = "불사조의 깃털";
                player_up_jaryo[2]++;
                player_item_get_Anim[8].Play(0);
                battle_item_in_Img[item_in_count].sprite = jaryo_Img[8];
                break;
            case 10: // 혈천무
                battle_item_in_Text[item_in_count].text = "혈천무";
                player_up_jaryo[3]++;
                player_item_get_Anim[9].Play(0);
                battle_item_in_Img[item_in_count].sprite = jaryo_Img[9];
                break;
            case 11: // 피의 결정
                battle_item_in_Text[item_in_count].text = "피의결정";
                player_up_jaryo[4]++;
                player_item_get_Anim[10].Play(0);
                battle_item_in_Img[item_in_count].sprite = jaryo_Img[10];
                break;
        }//아이템 획득 상황

        item_in_count ++;
        if(item_in_count > 8){item_in_count = 0;}

        OnGUI_Player_info();Player_Save_Func();
    }//아이템 획득

    /// <summary>
    /// The weapon is reset only when durability is 0 or below and its maximum is also 1 or less.
    /// Otherwise durability keeps dropping, and it is saved either way.
    /// </summary>
    private void Player_Weapon_nagu_Minus(){ // 플레이어 현재 장착 무기 내구도 1 감소
        equip_weapone_nagu --;
        if(equip_weapone_nagu <= 0 && equip_weapone_nagu_max_Result <=1){
            equip_weapone_nagu = 0;
            equip_weapone_reset();
        }
        Equip_weapone_Save_Func();
    }//플레이어 장착무기 내구도 감소 (배틀 중 사망 시 호출)
    #endregion//IEnumerator

    #region OnGUI
    /// <summary>
    /// Each potion button is disabled when its count is zero or below. Indexes 0, 1 and 2 match the
    /// hp, spd and mp texts.
    /// </summary>
    public void OnGUI_Potion(){
        player_potion_hp_Text.text = player_potion[0].ToString();
        player_potion_spd_Text.text = player_potion[1].ToString();
        player_potion_mp_Text.text = player_potion[2].ToString();
        if(player_potion[0] <= 0){player_potion_Button[0].interactable = false;}
        else{player_potion_Button[0].interactable = true;}
        if(player_potion[1] <= 0){player_potion_Button[1].interactable = false;}
        else{player_potion_Button[1].interactable = true;}
        if(player_potion[2] <= 0){player_potion_Button[2].interactable = false;}
        else{player_potion_Button[2].interactable = true;}
    }//포션 개수 체크
    #endregion//OnGUI
    
    #region OnClicked

    /// <summary>
    /// Passing 0 forwards to ad_reward with code 3. The other amounts trade player_cash for gold:
    /// 100 for 1,000,000, 800 for 10,000,000, and 3500 for 50,000,000. Any other value changes
    /// nothing but still plays the animation and saves.
    /// </summary>
    public void TEST_SHOT_GOLD(int num){
        if(num == 0){ad_reward.OnClicked_Reward(3);}
        else if(num == 100){if(player_cash >= 100){player_cash -= 100 ; player_gold += 1000000;On_Sound_Effect(2);}
        else{Debug.Log("보석부족 : 골드구매"); OnPopup_Guide("자수정이 부족합니다.");OnPlay_Fail_sound();}player_item_get_Anim[1].Play(0);}
        else if(num == 1000){if(player_cash >= 800){player_cash -= 800 ; player_gold += 10000000;On_Sound_Effect(2);}
        else{Debug.Log("보석부족 : 골드구매"); OnPopup_Guide("자수정이 부족합니다.");OnPlay_Fail_sound();}player_item_get_Anim[1].Play(0);}
        else if(num == 5000){if(player_cash >= 3500){player_cash -= 3500 ; player_gold += 50000000;On_Sound_Effect(2);}
        else{Debug.Log("보석부족 : 골드구매"); OnPopup_Guide("자수정이 부족합니다.");OnPlay_Fail_sound();}player_item_get_Anim[1].Play(0);}
        player_item_get_Anim[0].Play(0); OnGUI_Player_info();Player_Save_Func();
    }

    /// <summary>
    /// The listed amounts add player_cash without taking any cost. Passing 0 forwards to ad_reward
    /// with code 4.
    /// </summary>
    public void TEST_SHOT_CASH(int num){
        if(num == 0){ad_reward.OnClicked_Reward(4);}
        else if(num == 1000){player_cash += 1000; On_Sound_Effect(2);}
        else if(num == 5000){player_cash += 5000; On_Sound_Effect(2);}
        else if(num == 10000){player_cash += 10000; On_Sound_Effect(2);}
        else{OnPlay_Fail_sound();}
        player_item_get_Anim[1].Play(0); OnGUI_Player_info();Player_Save_Func();
    }

    /// <summary>
    /// Tickets cost player_cash: 10 for 10, 80 for 100, 350 for 500. Passing 0 forwards to
    /// ad_reward with code 5, and an unknown amount plays the fail sound.
    /// </summary>
    public void TEST_SHOT_TICKET(int num){
        if(num == 0){ad_reward.OnClicked_Reward(5);}
        else if(num == 10){if(player_cash >= 10){player_cash -= 10 ; player_ticket += 10;On_Sound_Effect(2);}
        else{Debug.Log("보석부족 : 티켓구매"); OnPopup_Guide("자수정이 부족합니다.");OnPlay_Fail_sound();}player_item_get_Anim[1].Play(0);}
        else if(num == 100){if(player_cash >= 80){player_cash -= 80 ; player_ticket += 100;On_Sound_Effect(2);}
        else{Debug.Log("보석부족 : 골드구매"); OnPopup_Guide("자수정이 부족합니다.");OnPlay_Fail_sound();}player_item_get_Anim[1].Play(0);}
        else if(num == 500){if(player_cash >= 350){player_cash -= 350 ; player_ticket += 500;On_Sound_Effect(2);}
        else{Debug.Log("보석부족 : 골드구매"); OnPopup_Guide("자수정이 부족합니다.");OnPlay_Fail_sound();}player_item_get_Anim[1].Play(0);}
        else{OnPlay_Fail_sound();}
        player_item_get_Anim[5].Play(0); OnGUI_Player_info();Player_Save_Func();
    }

    /// <summary>
    /// One or ten bokgu cost gold, 50,000 each. A hundred cost 350 player_cash. Passing 0 forwards
    /// to ad_reward with code 6.
    /// </summary>
    public void TEST_SHOT_BOKGU(int num){
        if(num == 0){ad_reward.OnClicked_Reward(6);}
        else if(num == 1){if(player_gold >= 50000){player_gold -= 50000 ; player_bokgu ++;On_Sound_Effect(2);}
        else{Debug.Log("골드부족 : 복구주문서 구매"); OnPopup_Guide("골드가 부족합니다.");OnPlay_Fail_sound();}player_item_get_Anim[0].Play(0);}
        else if(num == 10){if(player_gold >= 500000){player_gold -= 500000 ; player_bokgu+= 10;On_Sound_Effect(2);}
        else{Debug.Log("골드부족 : 복구주문서 구매"); OnPopup_Guide("골드가 부족합니다.");OnPlay_Fail_sound();}player_item_get_Anim[0].Play(0);}
        else if(num == 100){if(player_cash >= 350){player_cash -= 350 ; player_bokgu += 100;On_Sound_Effect(2);}
        else{Debug.Log("보석부족 : 복구주문서 구매"); OnPopup_Guide("자수정이 부족합니다.");OnPlay_Fail_sound();}player_item_get_Anim[1].Play(0);}
        else{OnPlay_Fail_sound();}
        player_item_get_Anim[3].Play(0); OnGUI_Player_info();Player_Save_Func();
    }

    /// <summary>
    /// REoption costs 100,000 gold each, or 1,000,000 for ten. A hundred cost 700 player_cash.
    /// Passing 0 forwards to ad_reward with code 7.
    /// </summary>
    public void TEST_SHOT_OPTION(int num){
        if(num == 0){ad_reward.OnClicked_Reward(7);}
        else if(num == 1){if(player_gold >= 100000){player_gold -= 100000 ; player_REoption ++;On_Sound_Effect(2);}
        else{Debug.Log("골드부족 : 옵션재부여권 구매"); OnPopup_Guide("골드가 부족합니다.");OnPlay_Fail_sound();}player_item_get_Anim[0].Play(0);}
        else if(num == 10){if(player_gold >= 1000000){player_gold -= 1000000 ; player_REoption += 10;On_Sound_Effect(2);}
        else{Debug.Log("골드부족 : 옵션재부여권 구매"); OnPopup_Guide("골드가 부족합니다.");OnPlay_Fail_sound();}player_item_get_Anim[0].Play(0);}
        else if(num == 100){if(player_cash >= 700){player_cash -= 700 ; player_REoption += 100;On_Sound_Effect(2);}
        else{Debug.Log("보석부족 : 옵션재부여권 구매"); OnPopup_Guide("자수정이 부족합니다.");OnPlay_Fail_sound();}player_item_get_Anim[1].Play(0);}
        else{OnPlay_Fail_sound();}
        player_item_get_Anim[4].Play(0); OnGUI_Player_info();Player_Save_Func();
    }//TEST 상점

    #endregion//OnClicked

}
