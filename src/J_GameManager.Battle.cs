/*
 * Runs the automatic real-time fight. OnBattleCtrl_Dungeon sets up one monster and its stats, then
 * waits out a countdown while gameover is true. After that it starts the player attack loop, the
 * monster attack loop, MP regeneration and an optional timed skill as parallel coroutines. Each
 * player swing spends MP, builds a damage value from weapon rolls, crits and active skills, and
 * hands it to a short hit coroutine that applies it, shows a floating number, rolls drops and
 * resolves the kill. The coroutines coordinate only through shared fields such as gameover,
 * monster_hp, player_mp, monster_hit_count and skill_6_8_hit_count. In tower mode (battle_sel) a
 * kill raises top_level and respawns a stronger monster up to floor 50, while in dungeon mode a
 * kill ends the fight with a drop, experience and a warp unlock.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using LitJson;
using Spine.Unity;
using Spine;
using UnityEngine.Analytics;
using UnityEngine.Purchasing;

public partial class J_GameManager : MonoBehaviour, IStoreListener
{

    /// <summary>
    /// Sets up a fight for the given level and then starts the battle coroutines, so it must itself
    /// be started as a coroutine. gameover stays true through setup and the countdown, so no loop
    /// that tests it acts until the countdown has finished.
    /// </summary>
    IEnumerator OnBattleCtrl_Dungeon(int dungeon_lv)
    {
        gameover = true;

        // Stored because the hit coroutine later picks the drop table from battle_dungeon_lv, not
        // from this argument.
        battle_dungeon_lv = dungeon_lv;

        //---스탯을 총합시킴
        OnCul_Battle_stat();

        //---던전 입장시 무기 내구도 감소
        Player_Weapon_nagu_Minus();

        // Refreshes the player panel after stats are totaled and weapon durability is reduced, so
        // it shows the values this fight will use.
        OnGUI_Battle_Player_info();

        goblin_hit_point_Text.gameObject.SetActive(false); //게임 시작시 준비시간에도 공격을 하니까 히트포인트 GUI를 일단 꺼줌.

        // Each floating-text pool is hidden so numbers left over from an earlier fight do not show
        // during setup.
        for (int i = 0; i < monster_hit_Text.Length; i++)
        {
            monster_hit_Text[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < player_hit_Text.Length; i++)
        {
            player_hit_Text[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < player_drain_Text.Length; i++)
        {
            player_drain_Text[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < player_drain_mana_Text.Length; i++)
        {
            player_drain_mana_Text[i].gameObject.SetActive(false);
        }


        // The battle item slots are hidden at setup as well; the drop code calls Battle_item_in
        // during the fight.
        for (int i = 0; i < battle_item_in_Obj.Length; i++)
        {
            battle_item_in_Obj[i].SetActive(false);
        }

        // Monster stats grow with the square of the level, with a larger multiplier in each band
        // of 12 levels. For example, level 10 gives 1000*10*10*1.5 = 150000 HP and 10*10*10*0.2 =
        // 200 power, and level 20 gives 720000 HP and 2000 power. A level above 36 matches no
        // band, so both fields keep whatever they held before.
        if (dungeon_lv <= 12)
        {
            monster_hp_max = (int)(1000 * dungeon_lv * dungeon_lv * 1.5f);
            monster_power = (int)(10 * dungeon_lv * dungeon_lv * 0.2f);
        }
        else if (dungeon_lv <= 24)
        {
            monster_hp_max = (int)(1000 * dungeon_lv * dungeon_lv * 1.8f);
            monster_power = (int)(10 * dungeon_lv * dungeon_lv * 0.5f);
        }
        else if (dungeon_lv <= 36)
        {
            monster_hp_max = (int)(1000 * dungeon_lv * dungeon_lv * 2.4f);
            monster_power = (int)(10 * dungeon_lv * dungeon_lv * 0.8f);
        }


        // Starts the monster at full HP; the hit coroutines subtract from monster_hp and compare
        // it with zero.
        monster_hp = monster_hp_max;

        OnGUI_Battle_Monster_info();

        // battle_sel selects tower mode. There, bosses appear on floors 20, 30, 40 and 50 and the
        // label shows top_level, although the stats above still come from dungeon_lv. Otherwise
        // bosses are at 12, 24 and 36. Any other level gets one of two common monsters, because
        // Random.Range(1, 3) returns 1 or 2 with equal odds.
        if (battle_sel)
        {
            if (dungeon_lv == 50)
            {
                // monster_num selects which entry of monster_Obj is shown and which entry of
                // monster_anim the hit coroutine triggers.
                monster_num = 6;
                monster_name_Text.text = "지옥의 사령관";

            }
            else if (dungeon_lv == 40)
            {
                monster_num = 5;
                monster_name_Text.text = "지옥 문지기";
            }
            else if (dungeon_lv == 30)
            {
                monster_num = 4;
                monster_name_Text.text = "악령 조련사";
            }
            else if (dungeon_lv == 20)
            {
                monster_num = 3;
                monster_name_Text.text = "파수꾼";
            }
            else if (Random.Range(1, 3) == 1)
            {
                monster_num = 1;
                monster_name_Text.text = "거대파리";
            }
            else
            {
                monster_num = 2;
                monster_name_Text.text = "돌갑옷게";
            }

            // The tower label shows the floor number, not the level passed in.
            monster_lv_Text.text = top_level.ToString();
        }
        else
        {
            if (dungeon_lv == 36)
            {
                monster_num = 5;
                monster_name_Text.text = "지옥 문지기";
            }
            else if (dungeon_lv == 24)
            {
                monster_num = 4;
                monster_name_Text.text = "악령 조련사";
            }
            else if (dungeon_lv == 12)
            {
                monster_num = 3;
                monster_name_Text.text = "파수꾼";
            }
            else if (Random.Range(1, 3) == 1)
            {
                monster_num = 1;
                monster_name_Text.text = "거대파리";
            }
            else
            {
                monster_num = 2;
                monster_name_Text.text = "돌갑옷게";
            }
            monster_lv_Text.text = dungeon_lv.ToString();
        }

        // Short pause before the spawn effect.
        yield return new WaitForSeconds(0.5f);

        // Turning the effect off and on again restarts it, even if it was still active from an
        // earlier spawn.
        Monster_Regen_Effect.SetActive(false);
        Monster_Regen_Effect.SetActive(true);
        Monster_Regen.Play(0);
        On_Sound_Effect(12);
        // Only the chosen monster object is activated; monster_num must be a valid index into
        // monster_Obj.
        monster_Obj[monster_num].SetActive(true);

        // The player's start trigger fires while the monster appears.
        player_anim[0].SetTrigger("start");


        //---3초 후에 전투 시작
        for (int i = 0; i < 3; i++)
        {
            // The countdown shows 3, 2 and 1 for one second each, so the fight begins about 3.5
            // seconds after this coroutine starts.
            Timer_Text.text = (3 - i).ToString();
            Timer_Text.gameObject.SetActive(true);
            yield return new WaitForSeconds(1f);
            Timer_Text.text = "";
            Timer_Text.gameObject.SetActive(false);
        }
        // gameover must be cleared before the loops below start, because each loop tests it first
        // and would otherwise exit at once.
        gameover = false;

        //광전사 효과 코루틴
        if (skill_sel_on[15])
        {
            // Skill 15 changes attack speed for the first few seconds of the fight only.
            StartCoroutine(Skill_15());
        }

        // These run side by side until gameover is set. MP regeneration refills player_mp, which
        // the player loop spends 10 per swing.
        StartCoroutine(Player_Recu_mp());
        StartCoroutine(OnBattle_Player_ATK());
        StartCoroutine(OnBattle_Monster_ATK());
    }

    /// <summary>
    /// Player attack loop against the goblin target. It builds damage the same way as
    /// OnBattle_Player_ATK, but sends hits to OnBattle_Monster_hit_goblin, ignores player HP and
    /// has no skill 4 step. It runs while gameover is false.
    /// </summary>
    IEnumerator OnBattle_Player_ATK_goblin()
    {
        bool cri = false;
        int damage = 0;
        int cri_ran = 0;
        float busuck_spd = 0;

        // hit_count is the step in the weapon's combo animation. It is local to this coroutine, so
        // each new loop starts at the first step.
        int hit_count = 0;

        while (!gameover)
        {

            // A swing costs 10 MP. With less than that, nothing happens this tick and the loop
            // only waits, so regeneration decides how often a low-MP player attacks.
            if (player_mp >= 10)
            {
                player_mp -= 10;

                if (skill_sel_on[16])
                {
                    // Skill 16 narrows the crit roll. Random.Range with ints excludes the upper
                    // bound, so the roll is normally 1..100, or 1..(100 - level) with the skill.
                    // At level 20 with player_cri 20, the crit chance rises from 20/100 to 20/80,
                    // which is 25%.
                    cri_ran = Random.Range(1, 101 - skill_sel_on_lv[16]);
                }
                else
                {
                    cri_ran = Random.Range(1, 101);
                }


                // A crit doubles the weapon roll, then adds player_cri_plus_rate percent of the
                // doubled value plus the flat player_cri_plus_damage. For example, a roll of 110
                // becomes 220, and a rate of 50 adds 110 for 330 plus the flat bonus. The max is
                // passed as max+1 so the max itself can be rolled.
                if (cri_ran <= player_cri)
                {
                    cri = true;
                    damage = Random.Range(equip_weapone_att_min_Result, equip_weapone_att_max_Result + 1) * 2;
                    damage = damage + (int)(damage * player_cri_plus_rate * 0.01f) + player_cri_plus_damage;
                }
                else
                {
                    cri = false;
                    damage = Random.Range(equip_weapone_att_min_Result, equip_weapone_att_max_Result + 1);
                }


                //6 신속 + 무기 공격속도 1% (무기공격력 70%)
                if (skill_sel_on[6])
                {
                    // Skills 6, 7 and 8 share one counter capped at 9, so with more than one of
                    // them active the cap is reached in fewer swings. While under the cap, skill 6
                    // adds level*0.7 percent of the base weapon speed to the current speed each
                    // swing, and that gain stays in equip_weapone_att_spd_Result.
                    if (skill_6_8_hit_count < 9)
                    {
                        skill_6_8_hit_count++;
                        equip_weapone_att_spd_Result += equip_weapone_att_spd * skill_sel_on_lv[6] * 0.7f * 0.01f;
                    }
                }
                //7 연격 + 무기 공격력 1% (무기공격력 70%)
                if (skill_sel_on[7])
                {
                    // Skill 7 adds a bonus that grows with the shared counter: weapon max * level
                    // * 0.7% * counter. With max 1000, level 10 and counter 3, that is 70 * 3 =
                    // 210.
                    if (skill_6_8_hit_count < 9)
                    {
                        skill_6_8_hit_count++;
                    }
                    damage += (int)((equip_weapone_att_max_Result * skill_sel_on_lv[7] * 0.7f * 0.01f) * skill_6_8_hit_count);
                }
                //8 급습 치명 + 0.12% (무기공격력 70%)
                if (skill_sel_on[8])
                {
                    if (skill_6_8_hit_count < 9)
                    {
                        skill_6_8_hit_count++;
                        // The cast truncates, so skill 8 raises player_cri only at level 9 or
                        // higher. Level 10, for example, adds 1 point per swing.
                        player_cri += (int)(skill_sel_on_lv[8] * 0.12f);
                    }
                }

                Debug.Log("캐릭터가 공격!");

                //18 강화 심장주먹 => if(cri) 심장주먹x2 심장주먹120퍼센트
                if (skill_sel_on[18])
                {
                    // Skill 18 multiplies the damage by level*120% and doubles it again on a crit,
                    // on top of the crit's own doubling. For example, 330 at level 5 becomes
                    // 330*5*1.2 = 1980, or 3960 on a crit. The skill turns itself off, so it
                    // affects one swing, and the 3-second wait delays that swing's hit.
                    if (cri)
                    {
                        damage = (int)(damage * skill_sel_on_lv[18] * 120 * 0.01f) * 2;
                    }
                    else
                    {
                        damage = (int)(damage * skill_sel_on_lv[18] * 120 * 0.01f);
                    }
                    // In this loop the level*10 MP cost is charged before the wait and clamped at
                    // zero.
                    player_mp -= skill_sel_on_lv[18] * 10;
                    if (player_mp < 0)
                    {
                        player_mp = 0;
                    }
                    skill_sel_on[18] = false; // 심장주먹 사용하고 바로 스킬 끔.
                    yield return new WaitForSeconds(3f);
                }

                if(effect_audio_On){
                    weapone_audio_sourse_obj[0].Play();
                }


                // The weapon level picks the animation set: up to 15 is the sword, up to 30 the
                // dagger and up to 40 the axe. Above 40 no trigger fires, but the hit is still
                // dealt.
                if (equip_weapone_lv <= 15) //SWORD CONE
                {

                    if (hit_count == 0)
                    {
                        player_anim[0].SetTrigger("att_s_1");
                        // The combo advances only while equip_weapone_grade > hit_count + 2. A
                        // sword therefore reaches its second swing only at grade 3 or higher;
                        // lower grades repeat the first swing.
                        if (equip_weapone_grade > hit_count + 2)
                        {
                            hit_count++;
                        }
                        else
                        {
                            hit_count = 0;
                        }
                    }
                    else if (hit_count == 1)
                    {
                        player_anim[0].SetTrigger("att_s_2");
                        hit_count = 0;
                    }
                }
                else if (equip_weapone_lv <= 30) //DAGGER CONE
                {

                    // The dagger combo needs a grade above 2 for the second swing and above 3 for
                    // the third.
                    if (hit_count == 0)
                    {
                        player_anim[0].SetTrigger("att_d_1");
                        if (equip_weapone_grade > hit_count + 2)
                        {
                            hit_count++;
                        }
                        else
                        {
                            hit_count = 0;
                        }
                    }
                    else if (hit_count == 1)
                    {
                        player_anim[0].SetTrigger("att_d_2");
                        if (equip_weapone_grade > hit_count + 2)
                        {
                            hit_count++;
                        }
                        else
                        {
                            hit_count = 0;
                        }

                    }
                    else if (hit_count == 2)
                    {
                        player_anim[0].SetTrigger("att_d_3");
                        hit_count = 0;
                    }
                }
                else if (equip_weapone_lv <= 40) //AXE CONE
                {

                    // The axe has four swings, reached at grades above 2, 3 and 4. att1 is also
                    // the animation replayed by skill 10's extra hit.
                    if (hit_count == 0)
                    {
                        player_anim[0].SetTrigger("att1");
                        if (equip_weapone_grade > hit_count + 2)
                        {
                            hit_count++;
                        }
                        else
                        {
                            hit_count = 0;
                        }
                    }
                    else if (hit_count == 1)
                    {
                        player_anim[0].SetTrigger("att2");
                        if (equip_weapone_grade > hit_count + 2)
                        {
                            hit_count++;
                        }
                        else
                        {
                            hit_count = 0;
                        }

                    }
                    else if (hit_count == 2)
                    {
                        player_anim[0].SetTrigger("att3");
                        if (equip_weapone_grade > hit_count + 2)
                        {
                            hit_count++;
                        }
                        else
                        {
                            hit_count = 0;
                        }

                    }
                    else if (hit_count == 3)
                    {
                        player_anim[0].SetTrigger("att4");
                        hit_count = 0;
                    }
                }

                //19사지폭팔
                if (skill_sel_on[19] && player_mp > 0)
                {
                    // Skill 19 costs 10 MP per swing while any MP is left. It adds level*4% damage
                    // and sets busuck_spd, an extra attack speed of level*4% of the current speed
                    // that counts only toward this swing's wait. Level 10, for example, adds 40%
                    // damage.
                    player_mp -= 10;
                    if (player_mp < 0)
                    {
                        player_mp = 0;
                    }
                    OnGUI_Battle_Player_info();


                    damage += (int)(damage * skill_sel_on_lv[19] * 4 * 0.01f);
                    busuck_spd = equip_weapone_att_spd_Result * skill_sel_on_lv[19] * 4 * 0.01f;
                }
                else
                {
                    // Reset so the speed boost does not carry over to swings where skill 19 did
                    // not fire.
                    busuck_spd = 0;
                }

                //0112 강화가젯팔
                if (skill_sel_on[17])
                {
                    // Skills 17, 1 and 2 each cost 10 MP when any is left, clamped at zero. They
                    // stack in this order on the damage built so far: 17 adds level*4%, 1 adds
                    // level*2% and 2 adds a flat level*10000. Because the percentages compound,
                    // 1000 damage with 17 and 1 both at level 10 becomes 1400, then 1680.
                    if (player_mp > 0)
                    {

                        player_mp -= 10;
                        if (player_mp < 0)
                        {
                            player_mp = 0;
                        }
                        damage += (int)(damage * skill_sel_on_lv[17] * 4f * 0.01f);
                    }
                }

                //1찢기
                if (skill_sel_on[1])
                {
                    if (player_mp > 0)
                    {

                        player_mp -= 10;
                        if (player_mp < 0)
                        {
                            player_mp = 0;
                        }
                        damage += (int)(damage * skill_sel_on_lv[1] * 2f * 0.01f);
                    }
                }

                //2 왜곡
                if (skill_sel_on[2])
                {
                    if (player_mp > 0)
                    {

                        player_mp -= 10;
                        if (player_mp < 0)
                        {
                            player_mp = 0;
                        }
                        damage += skill_sel_on_lv[2] * 10000;
                    }
                }

                //10 이중 공격
                if (skill_sel_on[10])
                {
                    // Skill 10 succeeds when a roll of 1..100 is strictly below level*0.8+1, so
                    // level 10 succeeds on rolls 1..8, an 8% chance. On success, the same damage
                    // and crit flag are sent twice, 0.1 seconds apart, each with its own drain
                    // calls.
                    if (Random.Range(1, 101) < skill_sel_on_lv[10] * 0.8f + 1)
                    {
                        StartCoroutine(OnBattle_Monster_hit_goblin(damage, cri));
                        // Life drain starts when either a fixed amount or a rate is set; mana
                        // drain depends only on its fixed amount.
                        if (player_drain_num != 0 || player_drain_rate != 0)
                        {
                            StartCoroutine(Player_Drain(damage));
                        }

                        if (player_drain_mana_num != 0)
                        {
                            StartCoroutine(Player_Drain_Mana(damage));
                        }



                        yield return new WaitForSeconds(0.1f);
                        player_anim[0].SetTrigger("att1");



                        if(effect_audio_On){
                            weapone_audio_sourse_obj[0].Play();
                        }

                        StartCoroutine(OnBattle_Monster_hit_goblin(damage, cri));
                        if (player_drain_num != 0 || player_drain_rate != 0)
                        {
                            StartCoroutine(Player_Drain(damage));
                        }

                        if (player_drain_mana_num != 0)
                        {
                            StartCoroutine(Player_Drain_Mana(damage));
                        }
                    }
                    else
                    {
                        StartCoroutine(OnBattle_Monster_hit_goblin(damage, cri));
                        if (player_drain_num != 0 || player_drain_rate != 0)
                        {
                            StartCoroutine(Player_Drain(damage));
                        }
                        if (player_drain_mana_num != 0)
                        {
                            StartCoroutine(Player_Drain_Mana(damage));
                        }

                    }
                }
                else
                {
                    // Without skill 10, each swing lands once. The hit coroutines run on their
                    // own, so this loop never waits for them.
                    StartCoroutine(OnBattle_Monster_hit_goblin(damage, cri));
                    if (player_drain_num != 0 || player_drain_rate != 0)
                    {
                        StartCoroutine(Player_Drain(damage));
                    }
                    if (player_drain_mana_num != 0)
                    {
                        StartCoroutine(Player_Drain_Mana(damage));
                    }

                }
            }

            //60속도 반영
            if (skill_sel_on[16] && player_mp > 0)
            {
                // The wait between swings is 1 / attack speed, so a speed of 1.25 with no bonuses
                // gives 0.8 s. While MP remains, skill 16 subtracts (45 - level*0.5)%; at level 10
                // that is 0.40, giving 1 / 0.85 ≈ 1.18 s. It trades speed for the better crit
                // roll. This wait also runs on ticks where no swing happened.
                yield return new WaitForSeconds(1 / (equip_weapone_att_spd_Result - (45 - skill_sel_on_lv[16] * 0.5f) * 0.01f + busuck_spd + battle_spd_potion_spd));
            }
            else
            {
                yield return new WaitForSeconds(1 / (equip_weapone_att_spd_Result + busuck_spd + battle_spd_potion_spd));
            }
        }

        // One more second passes after the loop ends before the coroutine finishes.
        yield return new WaitForSeconds(1f);
    }

    /// <summary>
    /// Shows one goblin hit: it restarts the hit effect, shakes the camera, shows a floating number
    /// and adds the damage to the running goblin_hit_point total. It never lowers monster_hp, so it
    /// cannot end the fight.
    /// </summary>
    IEnumerator OnBattle_Monster_hit_goblin(int damage, bool cri)
    {
        // Short delay so the number appears after the swing animation has begun.
        yield return new WaitForSeconds(0.1f);

        monster_anim[0].SetTrigger("hit");
        hit_effect.SetActive(false);
        hit_effect.SetActive(true);

        camera_shake.Set_Rotation();
        camera_shake.PlayShake();

        // monster_hit_Text is a ring of slots shared with OnBattle_Monster_hit. monster_hit_count
        // wraps from 10 back to 0, so the array needs at least 10 entries. Toggling the slot off
        // and on restarts its display.
        monster_hit_Text[monster_hit_count].gameObject.SetActive(false);
        monster_hit_Text[monster_hit_count].gameObject.SetActive(true);
        // Crits show in orange, bold italic, size 40 and with no sign. Normal hits show in red at
        // size 30 with a leading minus from the format string. Both use thousands separators, so
        // 12345 appears as 12,345 or -12,345.
        if (cri)
        {
            monster_hit_Text[monster_hit_count].fontSize = 40;
            monster_hit_Text[monster_hit_count].fontStyle = FontStyle.BoldAndItalic;
            monster_hit_Text[monster_hit_count].color = new Color(206 / 255f, 122 / 255f, 10 / 255f, 255 / 255f);
            monster_hit_Text[monster_hit_count].text = damage.ToString("#,##0");
        }
        else
        {
            monster_hit_Text[monster_hit_count].fontSize = 30;
            monster_hit_Text[monster_hit_count].fontStyle = FontStyle.Normal;
            monster_hit_Text[monster_hit_count].color = new Color(206 / 255f, 10 / 255f, 10 / 255f, 255 / 255f);
            monster_hit_Text[monster_hit_count].text = damage.ToString("-#,##0");
        }
        int hit_slot = monster_hit_count; // 이번에 보여준 칸
        monster_hit_count++;

        //progress
        goblin_hit_point += damage;
        // The total is switched on at the first hit, because setup hides it.
        goblin_hit_point_Text.gameObject.SetActive(true);
        goblin_hit_point_Text.text = goblin_hit_point.ToString("#,##0");

        // The counter wraps after the increment; hit_slot already holds the index used above.
        if (monster_hit_count > 9)
        {
            monster_hit_count = 0;
        }
        yield return new WaitForSeconds(0.5f);
        // This hides the slot this call showed, even if other hits have moved the shared counter.
        monster_hit_Text[hit_slot].gameObject.SetActive(false);

    }

    /// <summary>
    /// The main attack loop for dungeon and tower fights. It stops when the fight ends, or when the
    /// player's HP runs out and skill 23 (the one-time revive) is not left.
    /// </summary>
    IEnumerator OnBattle_Player_ATK()
    {
        // Same damage pipeline as the goblin loop, so its notes on crits, skills 6 to 8, combos,
        // MP costs and attack speed apply here too. This loop adds skill 4 and sends hits to
        // OnBattle_Monster_hit, which can kill the monster.
        bool cri = false;
        int damage = 0;
        int cri_ran = 0;
        float busuck_spd = 0;

        int hit_count = 0;

        while (!gameover && (player_hp > 0 || skill_sel_on[23]))
        {


            if (player_mp >= 10)
            {
                player_mp -= 10;

                if (skill_sel_on[16])
                {
                    cri_ran = Random.Range(1, 101 - skill_sel_on_lv[16]);
                }
                else
                {
                    cri_ran = Random.Range(1, 101);
                }


                if (cri_ran <= player_cri)
                {
                    cri = true;
                    damage = Random.Range(equip_weapone_att_min_Result, equip_weapone_att_max_Result + 1) * 2;
                    damage = damage + (int)(damage * player_cri_plus_rate * 0.01f) + player_cri_plus_damage;
                }
                else
                {
                    cri = false;
                    damage = Random.Range(equip_weapone_att_min_Result, equip_weapone_att_max_Result + 1);
                }

                //6 신속 + 무기 공격속도 1% (무기공격력 70%)
                if (skill_sel_on[6])
                {
                    if (skill_6_8_hit_count < 9)
                    {
                        skill_6_8_hit_count++;
                        equip_weapone_att_spd_Result += equip_weapone_att_spd * skill_sel_on_lv[6] * 0.7f * 0.01f;
                    }
                }
                //7 연격 + 무기 공격력 1% (무기공격력 70%)
                if (skill_sel_on[7])
                {
                    if (skill_6_8_hit_count < 9)
                    {
                        skill_6_8_hit_count++;
                    }
                    damage += (int)((equip_weapone_att_max_Result * skill_sel_on_lv[7] * 0.7f * 0.01f) * skill_6_8_hit_count);
                }
                //8 급습 치명 + 0.12% (무기공격력 70%)
                if (skill_sel_on[8])
                {
                    if (skill_6_8_hit_count < 9)
                    {
                        skill_6_8_hit_count++;
                        player_cri += (int)(skill_sel_on_lv[8] * 0.12f);
                    }
                }

                Debug.Log("캐릭터가 공격!");

                //18 강화 심장주먹 => if(cri) 심장주먹x2 심장주먹120퍼센트
                if (skill_sel_on[18])
                {
                    if (cri)
                    {
                        damage = (int)(damage * skill_sel_on_lv[18] * 120 * 0.01f) * 2;
                    }
                    else
                    {
                        damage = (int)(damage * skill_sel_on_lv[18] * 120 * 0.01f);
                    }
                    // Here the skill is turned off first, and the level*10 MP cost is charged
                    // after the 3-second wait. MP regenerated during the wait is therefore spent
                    // as well before the clamp at zero.
                    skill_sel_on[18] = false; // 심장주먹 사용하고 바로 스킬 끔.
                    yield return new WaitForSeconds(3f);
                    player_mp -= skill_sel_on_lv[18] * 10;
                    if (player_mp < 0)
                    {
                        player_mp = 0;
                    }
                }


                if (effect_audio_On)
                {
                    weapone_audio_sourse_obj[0].Play();
                }

                if (equip_weapone_lv <= 15) //SWORD CONE
                {

                    if (hit_count == 0)
                    {
                        player_anim[0].SetTrigger("att_s_1");
                        if (equip_weapone_grade > hit_count + 2)
                        {
                            hit_count++;
                        }
                        else
                        {
                            hit_count = 0;
                        }
                    }
                    else if (hit_count == 1)
                    {
                        player_anim[0].SetTrigger("att_s_2");
                        hit_count = 0;
                    }
                }
                else if (equip_weapone_lv <= 30) //DAGGER CONE
                {

                    if (hit_count == 0)
                    {
                        player_anim[0].SetTrigger("att_d_1");
                        if (equip_weapone_grade > hit_count + 2)
                        {
                            hit_count++;
                        }
                        else
                        {
                            hit_count = 0;
                        }
                    }
                    else if (hit_count == 1)
                    {
                        player_anim[0].SetTrigger("att_d_2");
                        if (equip_weapone_grade > hit_count + 2)
                        {
                            hit_count++;
                        }
                        else
                        {
                            hit_count = 0;
                        }

                    }
                    else if (hit_count == 2)
                    {
                        player_anim[0].SetTrigger("att_d_3");
                        hit_count = 0;
                    }
                }
                else if (equip_weapone_lv <= 40) //AXE CONE
                {

                    if (hit_count == 0)
                    {
                        player_anim[0].SetTrigger("att1");
                        if (equip_weapone_grade > hit_count + 2)
                        {
                            hit_count++;
                        }
                        else
                        {
                            hit_count = 0;
                        }
                    }
                    else if (hit_count == 1)
                    {
                        player_anim[0].SetTrigger("att2");
                        if (equip_weapone_grade > hit_count + 2)
                        {
                            hit_count++;
                        }
                        else
                        {
                            hit_count = 0;
                        }

                    }
                    else if (hit_count == 2)
                    {
                        player_anim[0].SetTrigger("att3");
                        if (equip_weapone_grade > hit_count + 2)
                        {
                            hit_count++;
                        }
                        else
                        {
                            hit_count = 0;
                        }

                    }
                    else if (hit_count == 3)
                    {
                        player_anim[0].SetTrigger("att4");
                        hit_count = 0;
                    }
                }


                //19사지폭팔
                if (skill_sel_on[19] && player_mp > 0)
                {
                    player_mp -= 10;
                    if (player_mp < 0)
                    {
                        player_mp = 0;
                    }
                    OnGUI_Battle_Player_info();


                    damage += (int)(damage * skill_sel_on_lv[19] * 4 * 0.01f);
                    busuck_spd = equip_weapone_att_spd_Result * skill_sel_on_lv[19] * 4 * 0.01f;
                }
                else
                {
                    busuck_spd = 0;
                }


                //4 저승 공격
                if (skill_sel_on[4])
                {
                    if (player_mp > 0)
                    {

                        player_mp -= 10;
                        if (player_mp < 0)
                        {
                            player_mp = 0;
                        }
                        // Skill 4 adds a share of the monster's max HP equal to max * level /
                        // 10000; 150000 max HP at level 10 adds 150. It runs after skill 19 and
                        // before 17, so skills 17 and 1 also scale this part.
                        damage += (int)((monster_hp_max * skill_sel_on_lv[4] * 0.01f) * 0.01f);
                    }
                }

                //0112 강화가젯팔
                if (skill_sel_on[17])
                {
                    if (player_mp > 0)
                    {

                        player_mp -= 10;
                        if (player_mp < 0)
                        {
                            player_mp = 0;
                        }
                        damage += (int)(damage * skill_sel_on_lv[17] * 4f * 0.01f);
                    }
                }

                //1찢기
                if (skill_sel_on[1])
                {
                    if (player_mp > 0)
                    {

                        player_mp -= 10;
                        if (player_mp < 0)
                        {
                            player_mp = 0;
                        }
                        damage += (int)(damage * skill_sel_on_lv[1] * 2f * 0.01f);
                    }
                }

                //2 왜곡
                if (skill_sel_on[2])
                {
                    if (player_mp > 0)
                    {

                        player_mp -= 10;
                        if (player_mp < 0)
                        {
                            player_mp = 0;
                        }
                        damage += skill_sel_on_lv[2] * 10000;
                    }
                }



                //10 이중 공격
                if (skill_sel_on[10])
                {
                    if (Random.Range(1, 101) < skill_sel_on_lv[10] * 0.8f + 1)
                    {
                        // Each hit started here lowers monster_hp, and any of them may be the one
                        // that ends the fight.
                        StartCoroutine(OnBattle_Monster_hit(damage, cri));
                        if (player_drain_num != 0 || player_drain_rate != 0)
                        {
                            StartCoroutine(Player_Drain(damage));
                        }

                        if (player_drain_mana_num != 0)
                        {
                            StartCoroutine(Player_Drain_Mana(damage));
                        }


                        yield return new WaitForSeconds(0.1f);
                        player_anim[0].SetTrigger("att1");


                        if (effect_audio_On)
                        {
                            weapone_audio_sourse_obj[0].Play();
                        }

                        StartCoroutine(OnBattle_Monster_hit(damage, cri));

                        if (player_drain_num != 0 || player_drain_rate != 0)
                        {
                            StartCoroutine(Player_Drain(damage));
                        }

                        if (player_drain_mana_num != 0)
                        {
                            StartCoroutine(Player_Drain_Mana(damage));
                        }
                    }
                    else
                    {
                        StartCoroutine(OnBattle_Monster_hit(damage, cri));

                        if (player_drain_num != 0 || player_drain_rate != 0)
                        {
                            StartCoroutine(Player_Drain(damage));
                        }
                        if (player_drain_mana_num != 0)
                        {
                            StartCoroutine(Player_Drain_Mana(damage));
                        }
                    }
                }
                else
                {
                    StartCoroutine(OnBattle_Monster_hit(damage, cri));

                    if (player_drain_num != 0 || player_drain_rate != 0)
                    {
                        StartCoroutine(Player_Drain(damage));
                    }
                    if (player_drain_mana_num != 0)
                    {
                        StartCoroutine(Player_Drain_Mana(damage));
                    }
                }
            }

            //60속도 반영
            if (skill_sel_on[16] && player_mp > 0)
            {
                yield return new WaitForSeconds(1 / (equip_weapone_att_spd_Result - (45 - skill_sel_on_lv[16] * 0.5f) * 0.01f + busuck_spd + battle_spd_potion_spd));
            }
            else
            {
                yield return new WaitForSeconds(1 / (equip_weapone_att_spd_Result + busuck_spd + battle_spd_potion_spd));
            }
        }

        yield return new WaitForSeconds(1f);
    }


    /// <summary>
    /// Applies one player hit to the real monster after a 0.2 s delay. Several of these can
    /// overlap, because a swing starts one or two of them and the next swing does not wait.
    /// </summary>
    IEnumerator OnBattle_Monster_hit(int damage, bool cri)
    {
        yield return new WaitForSeconds(0.2f);
        // Random.Range(1, 5) returns 1..4, so the monster's hit animation plays on about a quarter
        // of hits.
        if (Random.Range(1, 5) == 1)
        {
            monster_anim[monster_num].SetTrigger("hit");
        }

        hit_effect.SetActive(false);
        hit_effect.SetActive(true);

        camera_shake.Set_Rotation();
        camera_shake.PlayShake();

        // Uses the same ring of floating-text slots as the goblin hit.
        monster_hit_Text[monster_hit_count].gameObject.SetActive(false);
        monster_hit_Text[monster_hit_count].gameObject.SetActive(true);
        if (cri)
        {
            monster_hit_Text[monster_hit_count].fontSize = 40;
            monster_hit_Text[monster_hit_count].fontStyle = FontStyle.BoldAndItalic;
            monster_hit_Text[monster_hit_count].color = new Color(206 / 255f, 122 / 255f, 10 / 255f, 255 / 255f);
            monster_hit_Text[monster_hit_count].text = damage.ToString("#,##0");
        }
        else
        {
            monster_hit_Text[monster_hit_count].fontSize = 30;
            monster_hit_Text[monster_hit_count].fontStyle = FontStyle.Normal;
            monster_hit_Text[monster_hit_count].color = new Color(206 / 255f, 10 / 255f, 10 / 255f, 255 / 255f);
            monster_hit_Text[monster_hit_count].text = damage.ToString("-#,##0");
        }
        int hit_slot = monster_hit_count; // 이번에 보여준 칸
        monster_hit_count++;

        //9중격
        if (skill_sel_on[9])
        {
            // Skill 9 stuns when a roll of 1..100 is strictly below level*0.2. At level 10 only a
            // roll of 1 succeeds, a 1% chance.
            if (Random.Range(1, 101) < skill_sel_on_lv[9] * 0.2f)
            {
                monster_stun = true;
            }
        }

        //5어스퀘이크
        if (skill_sel_on[5])
        {
            // Skill 5 counts hits and adds max HP * level * 0.16% on every third one; 150000 max
            // HP at level 10 adds 2400. The bonus is added after the number is shown, so the
            // floating text does not include it.
            skill_5_hit_count++;
            if (skill_5_hit_count >= 3)
            {
                skill_5_hit_count = 0;  //어스퀘이크 변수 다시 초기화
                damage += (int)((monster_hp_max * skill_sel_on_lv[5] * 0.16f) * 0.01f);
            }
        }

        // HP may go below zero; only the <= 0 test below matters.
        monster_hp -= damage;
        if (monster_hit_count > 9)
        {
            monster_hit_count = 0;
        }

        //드랍 확률(기존 20퍼, 스킬 0.3% 당 1퍼, 그러니까 20퍼 + 레벨*0.6)
        //저주받은가죽
        int drop_ran = Random.Range(1, 101);
        // A drop is rolled on every hit. drop_ran is 1..100 and the test is strict, so the base
        // chance is 19%. Skill 12 raises the limit by level*0.6, so level 10 gives < 26, or 25%.
        // The item index comes from the boss dungeon levels 12, 24 and 36, then from top_level 50,
        // with 0 for everything else.
        if (skill_sel_on[12])
        {
            if (drop_ran < 20f + skill_sel_on_lv[12] * 0.6f)
            {
                //드랍 표
                if (battle_dungeon_lv == 12)
                {
                    Battle_item_in(1);
                }
                else if (battle_dungeon_lv == 24)
                {
                    Battle_item_in(2);
                }
                else if (battle_dungeon_lv == 36)
                {
                    Battle_item_in(3);
                }
                else if (top_level == 50)
                {
                    Battle_item_in(4);
                }
                else
                {
                    Battle_item_in(0);
                }
            }
        }
        else
        {
            if (drop_ran < 20)
            {
                //드랍 표
                if (battle_dungeon_lv == 12)
                {
                    Battle_item_in(1);
                }
                else if (battle_dungeon_lv == 24)
                {
                    Battle_item_in(2);
                }
                else if (battle_dungeon_lv == 36)
                {
                    Battle_item_in(3);
                }
                else if (top_level == 50)
                {
                    Battle_item_in(4);
                }
                else
                {
                    Battle_item_in(0);
                }
            }
        }


        // Refreshed after the damage so the panel shows the new HP even when the hit is lethal.
        OnGUI_Battle_Monster_info();


        // The gameover check lets only the first lethal hit handle the kill. Setting gameover at
        // once makes later overlapping hits skip this block, and the attack loops stop at their
        // next check.
        if (monster_hp <= 0 && !gameover)
        {
            monster_anim[monster_num].SetBool("die", true);
            gameover = true;

            // Tower mode: after the die effect and 3 seconds the monster is hidden. Then either
            // the next floor is prepared or, at floor 50, the clear sequence runs.
            if (battle_sel)  //레이드 게임 오버 이벤트
            {
                Monster_Die_Effect.SetActive(false);
                Monster_Die_Effect.SetActive(true);


                yield return new WaitForSeconds(2f);
                monster_Obj[monster_num].SetActive(false);
                yield return new WaitForSeconds(1f);

                //레벨 확인해서 더 높은 단계 몬스터 소환할지, 보상 보여줄지 if문 사용

                if (top_level < 50)
                {
                    // A new personal best is saved immediately, so it is kept even if the run ends
                    // on a later floor.
                    top_level++;

                    if (top_level > player_top_lv)
                    {
                        player_top_lv = top_level;
                        Top_Level_view();
                        Player_Save_Func();
                    }

                    monster_lv_Text.text = top_level.ToString();

                    // gameover is cleared here and again just before the new loops start.
                    gameover = false;
                }
                else
                {
                    //최고레벨일시 보상 루틴 start
                    Monster_Die_Effect.SetActive(false);
                    Monster_Die_Effect.SetActive(true);
                    // The reward counter is capped at 10.
                    if (add_reward_battle_count < 10)
                    {
                        add_reward_battle_count++;
                    }

                    if(effect_audio_On){
                        battle_clear_audio_sourse_obj[1].Play();
                    }

                    player_anim[0].SetTrigger("win");

                    // After clearing floor 50, tower mode is reset and the clear screen is shown.
                    // Battle_Clear stops every coroutine, this one too, so it ends at the yield
                    // below and the code after it does not run.
                    battle_sel = false;
                    top_level = 0;
                    gameover = false;
                    position_battle = 0;
                    Battle_Clear();


                    yield return null;
                }



                //몬스터 체력 증가!
                if (top_level <= 10)
                {
                    // The tower uses five bands of 10 floors with rising multipliers. Floor 15
                    // gives 1000*15*15*1.8 = 405000 HP and 10*225*0.5 = 1125 power. Floor 50 gives
                    // 11250000 HP and 50000 power.
                    monster_hp_max = (int)(1000 * top_level * top_level * 1.5f);
                    monster_power = (int)(10 * top_level * top_level * 0.2f);
                }
                else if (top_level <= 20)
                {
                    monster_hp_max = (int)(1000 * top_level * top_level * 1.8f);
                    monster_power = (int)(10 * top_level * top_level * 0.5f);
                }
                else if (top_level <= 30)
                {
                    monster_hp_max = (int)(1000 * top_level * top_level * 2.4f);
                    monster_power = (int)(10 * top_level * top_level * 0.8f);
                }
                else if (top_level <= 40)
                {
                    monster_hp_max = (int)(1000 * top_level * top_level * 3.3f);
                    monster_power = (int)(10 * top_level * top_level * 1.2f);
                }
                else if (top_level <= 50)
                {
                    monster_hp_max = (int)(1000 * top_level * top_level * 4.5f);
                    monster_power = (int)(10 * top_level * top_level * 2f);
                }

                //몬스터 체력을 다시 채우자
                monster_hp = monster_hp_max;

                //로비에서 회복시킨 HP/MP 게임시작시 다시 채워줘야함
                player_hp = player_hp_max_Result;
                // Each new floor starts the player at full HP and MP.
                player_mp = player_mp_max_Result;

                OnGUI_Battle_Player_info();
                // MP regeneration is started again for the new floor.
                StartCoroutine(Player_Recu_mp());

                OnGUI_Battle_Monster_info();


                //몬스터 종류 다시 소환

                Monster_Regen_Effect.SetActive(false);
                Monster_Regen_Effect.SetActive(true);

                Monster_Regen.Play(0);
                On_Sound_Effect(12);
                // Same monster choice as at setup, keyed on top_level, with bosses on floors 20,
                // 30, 40 and 50.
                if (battle_sel)
                {
                    if (top_level == 50)
                    {
                        monster_num = 6;
                        monster_name_Text.text = "지옥의 사령관";

                    }
                    else if (top_level == 40)
                    {
                        monster_num = 5;
                        monster_name_Text.text = "지옥 문지기";
                    }
                    else if (top_level == 30)
                    {
                        monster_num = 4;
                        monster_name_Text.text = "악령 조련사";
                    }
                    else if (top_level == 20)
                    {
                        monster_num = 3;
                        monster_name_Text.text = "파수꾼";
                    }
                    else if (Random.Range(1, 3) == 1)
                    {
                        monster_num = 1;
                        monster_name_Text.text = "거대파리";
                    }
                    else
                    {
                        monster_num = 2;
                        monster_name_Text.text = "돌갑옷게";
                    }
                }

                monster_Obj[monster_num].SetActive(true);

                // gameover is cleared before the 1.5-second pause, and then fresh player and
                // monster attack loops start for the new floor.
                gameover = false;
                yield return new WaitForSeconds(1.5f);

                StartCoroutine(OnBattle_Player_ATK());
                StartCoroutine(OnBattle_Monster_ATK());

            }
            else   //일반 스테이지 모드
            {

                // Dungeon mode: after half a second, one guaranteed item is given from the same
                // table used for random drops.
                yield return new WaitForSeconds(0.5f);

                //드랍 표
                if (battle_dungeon_lv == 12)
                {
                    Battle_item_in(1);
                }
                else if (battle_dungeon_lv == 24)
                {
                    Battle_item_in(2);
                }
                else if (battle_dungeon_lv == 36)
                {
                    Battle_item_in(3);
                }
                else if (top_level == 50)
                {
                    Battle_item_in(4);
                }
                else
                {
                    Battle_item_in(0);
                }

                if (add_reward_battle_count < 10)
                {
                    add_reward_battle_count++;
                }

                if (battle_sel)
                {
                    if (top_level < 50)
                    {
                        if (top_level > player_top_lv)
                        {
                            player_top_lv = top_level;
                        }
                    }
                }
                else
                {
                    if(effect_audio_On){
                        battle_clear_audio_sourse_obj[1].Play();
                    }

                    // Clearing the highest unlocked dungeon below 36 unlocks the next one;
                    // replaying a lower dungeon leaves player_warphole_lv unchanged.
                    if (battle_dungeon_lv < 36)
                    {
                        if (player_warphole_lv == battle_dungeon_lv)
                        {
                            player_warphole_lv++;
                        }
                    }
                }

                Monster_Die_Effect.SetActive(false);
                Monster_Die_Effect.SetActive(true);
                player_anim[0].SetTrigger("win");


                // position_battle is set before Battle_Clear runs.
                position_battle = 0; //0이면 차원문
                yield return new WaitForSeconds(1.5f);
                Battle_Clear();


                // Experience is 1% of the monster's max HP, so a 150000 HP monster gives 1500.
                // These lines run in the same frame as Battle_Clear, before this coroutine's next
                // yield.
                Player_Exp_Up((int)(monster_hp_max * 0.01f));
                gameover = false;

                yield return null;
            }
        }

        // Reached by ordinary hits and by tower kills below floor 50; the slot this call showed is
        // hidden half a second later.
        yield return new WaitForSeconds(0.5f);
        monster_hit_Text[hit_slot].gameObject.SetActive(false);
    }

    /// <summary>
    /// Skill 15 sets attack speed to speed * level * 7% for about three seconds, then restores the
    /// saved value. A speed of 1.25 at level 20 becomes 1.75. At level 14 or lower the factor is
    /// under 1, so the result is lower than before.
    /// </summary>
    IEnumerator Skill_15()
    {
        float spd = equip_weapone_att_spd_Result;
        Debug.Log("광전사 강화 전!!" + equip_weapone_att_spd_Result);
        equip_weapone_att_spd_Result = equip_weapone_att_spd_Result * skill_sel_on_lv[15] * 7 * 0.01f;
        Debug.Log("광전사 강화 후!!" + equip_weapone_att_spd_Result);

        for (int i = 0; i < 3; i++)
        {
            // If the fight ends during these seconds, the saved speed is put back at that point.
            if (gameover)
            {
                equip_weapone_att_spd_Result = spd;
                yield return null;
            }
            yield return new WaitForSeconds(1f);
        }
        equip_weapone_att_spd_Result = spd;
    }


}
