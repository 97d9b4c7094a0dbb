/*
 * Drives the weapon and jewel (주얼리) screens and the player's battle stats, and runs the golden
 * goblin (황금고블린) bonus battle. Text helpers turn option codes and levels into display strings, and
 * Option_power_cul rolls the random value for a weapon option. Three near-identical calculators
 * add the option bonuses onto the base stats of the weapon being upgraded, the equipped weapon,
 * and the collection (도감) weapon. OnCul_Battle_stat runs the equipped-weapon calculator first and
 * then adds the non-attack options, health and mana, and the skills unlocked by socketed jewels.
 * OnBattleCtrl_Goblin uses those stats, runs a timed battle and pays out gold.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LitJson; // Json Pasing Object 라이브러리
using System;
using System.Security.Cryptography; //암호화
using UnityEngine.Purchasing;
using Random = UnityEngine.Random;

public partial class J_GameManager : MonoBehaviour, IStoreListener //유니티 시스템 함수
{
    /// <summary>
    /// Redraws the jewel screen from the stored weapon and jewel arrays. It clears the
    /// selected-jewel panel and calls the shared refreshes first, then sets the equipped weapon's
    /// sprite, name colour, three sockets and the 21 jewel inventory slots. It changes only UI
    /// objects and no game data, so it can run again after any change.
    /// </summary>
    public void OnGUI_Jewerly_Update()
    {
        OnGUI_jewerly_sel_reset();
        OnClicked_item();
        OnGUI_Player_info();

        // Every socket highlight starts hidden, so any earlier socket selection disappears after a
        // redraw.
        for (int i = 0; i < item_socket_sel_Img.Length; i++)
        {
            item_socket_sel_Img[i].gameObject.SetActive(false);
        }
      

     
        // Weapon levels start at 1, so the sprite array is read at lv-1; for example, level 5
        // shows weapone_Img[4]. Level 0 means no weapon is equipped.
        if (equip_weapone_lv != 0)
        {
            item_weapone_sword_Img.sprite = weapone_Img[(equip_weapone_lv - 1)];
            item_weapone_sword_Img.gameObject.SetActive(true);
        }
        else
        {
            // With no weapon, index 0 is still assigned so the Image keeps a valid sprite, but the
            // image is hidden.
            item_weapone_sword_Img.sprite = weapone_Img[equip_weapone_lv];
            item_weapone_sword_Img.gameObject.SetActive(false);
        }

        /* 무기 이름등급 텍스트 세팅 */
        if (equip_weapone_lv > 0)
        {
            // The grade picks both the rich-text colour of the name and a tinted background at
            // alpha 60/255. A grade outside 1 to 5 matches no case, so the name and colour from
            // the previous redraw stay on screen.
            switch (equip_weapone_grade)
            {
                case 1: // 특별
                    item_weapone_name_Text.text = "<color=#FFFFFFFF>" + equip_weapone_name_Text.text + "</color>";
                    item_weapone_back_Img.color = new Color(038f / 255f, 020f / 255f, 001f / 255f, 060f / 255f);
                    break;

                case 2: // 영웅
                    item_weapone_name_Text.text = "<color=#7266F2FF>" + equip_weapone_name_Text.text + "</color>";
                    item_weapone_back_Img.color = new Color(114f / 255f, 102f / 255f, 242f / 255f, 060f / 255f);
                    break;

                case 3: // 전설
                    item_weapone_name_Text.text = "<color=#62CC61FF>" + equip_weapone_name_Text.text + "</color>";
                    item_weapone_back_Img.color = new Color(98f / 255f, 204f / 255f, 97f / 255f, 060f / 255f);
                    break;

                case 4: // 고대
                    item_weapone_name_Text.text = "<color=#F266DBFF>" + equip_weapone_name_Text.text + "</color>";
                    item_weapone_back_Img.color = new Color(242f / 255f, 102f / 255f, 219f / 255f, 060f / 255f);
                    break;

                case 5: // 명품
                    item_weapone_name_Text.text = "<color=#F2A666FF>" + equip_weapone_name_Text.text + "</color>";
                    item_weapone_back_Img.color = new Color(255f / 255f, 120f / 255f, 048f / 255f, 060f / 255f);
                    break;
            }
        }
        else
        {
            // No equipped weapon gives an empty name and a fully transparent background.
            item_weapone_name_Text.text = "";
            item_weapone_back_Img.color = new Color(000f / 255f, 000f / 255f, 000f / 255f, 000f / 255f);
        }

        /* 무기 옵션 홈 세팅및 이미지 세팅 */

        for (int i = 0; i < 3; i++)
        {
            // Each socket value picks one of four views. Level 0 hides the socket and its plus
            // button. A value of -1 shows only the plus button, for a socket that has not been
            // opened. A value of 0 shows an empty, unclickable slot with sprite 0. A positive
            // value is a jewel code, which shows a clickable slot with that jewel's sprite.
            if (equip_weapone_lv == 0)
            {
                item_socket_Obj[i].gameObject.SetActive(false);
                item_socket_plus_Obj[i].SetActive(false);
            }
            else if (equip_weapone_socket[i] == -1)
            {
                // The socket is not open yet, so only the plus object is shown.
                item_socket_Obj[i].gameObject.SetActive(false);
                item_socket_plus_Obj[i].SetActive(true);
            }
            else if (equip_weapone_socket[i] == 0)
            {
                // The socket is open but empty: it is visible but not interactable, and it uses
                // sprite 0 as the blank jewel picture.
                item_socket_Obj[i].gameObject.SetActive(true);
                item_socket_Obj[i].interactable = false;
                item_socket_plus_Obj[i].SetActive(false);
                item_socket_Img[i].sprite = jewerly_option_Img[0];
            }
            else
            {
                // The slot holds a jewel, and the jewel code is used directly as the index into
                // jewerly_option_Img.
                item_socket_Obj[i].gameObject.SetActive(true);
                item_socket_Obj[i].interactable = true;
                item_socket_plus_Obj[i].SetActive(false);
                item_socket_Img[i].sprite = jewerly_option_Img[equip_weapone_socket[i]];
            }
        }

        /*주얼리 아이템 텍스트 세팅*/
        for(int i = 0; i < 21; i++)
        {
            // A positive item_sel value is a jewel code whose sprite is shown and whose button is
            // enabled. A value of 0 or less leaves the inventory slot hidden and unclickable.
            if(item_sel[i] > 0)
            {
                Item_chang_Img[i].gameObject.SetActive(true);
                Item_chang_Img[i].sprite = jewerly_option_Img[item_sel[i]];
                Item_chang_Button[i].interactable = true;
            }
            else
            {
                Item_chang_Img[i].gameObject.SetActive(false);
                Item_chang_Button[i].interactable = false;
            }
        }
    }

    /*주얼리 세팅 리셋*/
    void OnGUI_jewerly_sel_reset()
    {
        // Puts the selected-jewel panel back to the blank sprite 0 with empty texts. The grade
        // label keeps only its "등급:" prefix with no value.
        item_sel_Img.sprite = jewerly_option_Img[0];
        item_sel_name_Text.text = "";
        item_sel_info_Text.text = "";

        item_sel_lv_grade_Text.text = "등급:";
    }


 

    /// <summary>
    /// Shows the upgrade cost and the sell price of the selected jewel, which is indexed by
    /// item_select, and decides whether it can be upgraded further.
    /// </summary>
    void OnGUI_jewerly_item_update() // 주얼리 강화 텍스트 세팅
    {
        /* 주얼리 강화 비용 텍스트 세팅*/
        if (item_option_lv[item_select] >= 50)
        {
            item_up_price_Text.text = "최대 강화완료";
        }
        else
        {
            // The upgrade cost is the current level squared. Level 7 costs 49, and level 40 costs
            // 1600, which shows as "1,600" because of the grouping format.
            item_up_price_Text.text = (item_option_lv[item_select] * item_option_lv[item_select]).ToString("#,##0");
        }
        
        // The sell price is level × 10. For example, level 12 sells for 120.
        item_out_price_Text.text = (item_option_lv[item_select] * 10).ToString("#,##0");

        // Upgrading stops at level 50, and also once the jewel's level reaches player_top_lv. This
        // keeps a jewel from passing the player's top level.
        if(item_option_lv[item_select] >= 50 || item_option_lv[item_select] >= player_top_lv)
        {
            item_upgrade_Button.interactable = false;
        }
        else
        {
            item_upgrade_Button.interactable = true;
        }
    }

    /// <summary>
    /// Maps a weapon level from 1 to 40 to its display name. Levels 31 to 40 carry the "[명]"
    /// prefix.
    /// </summary>
    string weapon_name_return(int lv) // 무기 이름 설정
    {
        // A level outside 1 to 40 matches no case and returns this empty string. Level 0 (no
        // weapon) therefore gets no name.
        string name_get_text = "";

        switch (lv)
        {
            case 1:
                name_get_text = "녹슨검";
                break;

            case 2:
                name_get_text = "인장검";
                break;

            case 3:
                name_get_text = "나무검";
                break;

            case 4:
                name_get_text = "작업용 칼";
                break;

            case 5:
                name_get_text = "청동검";
                break;

            case 6:
                name_get_text = "혈무검";
                break;

            case 7:
                name_get_text = "톱날단검";
                break;

            case 8:
                name_get_text = "초생단검";
                break;

            case 9:
                name_get_text = "의식용 칼";
                break;

            case 10:
                name_get_text = "마법사의 단검";
                break;

            case 11:
                name_get_text = "회상의 검";
                break;

            case 12:
                name_get_text = "제사장의 단검";
                break;

            case 13:
                name_get_text = "큰날 단검";
                break;

            case 14:
                name_get_text = "비극의 검";
                break;

            case 15:
                name_get_text = "카롤의 단검";
                break;

            case 16:
                name_get_text = "인장도";
                break;

            case 17:
                name_get_text = "게일의 대도";
                break;

            case 18:
                name_get_text = "아틀루스의 대도";
                break;

            case 19:
                name_get_text = "빙산의 일각";
                break;

            case 20:
                name_get_text = "큰날부리 대도";
                break;

            case 21:
                name_get_text = "영겁의 대도";
                break;

            case 22:
                name_get_text = "불사조의 대도";
                break;

            case 23:
                name_get_text = "해일의 대도";
                break;

            case 24:
                name_get_text = "불신의 대도";
                break;

            case 25:
                name_get_text = "크레센도";
                break;

            case 26:
                name_get_text = "큰잎 대도";
                break;

            case 27:
                name_get_text = "응축된 마검";
                break;

            case 28:
                name_get_text = "심부름꾼의 검";
                break;

            case 29:
                name_get_text = "칠성도";
                break;

            case 30:
                name_get_text = "군도";
                break;

            case 31:
                name_get_text = "[명] 혈천검";
                break;

            case 32:
                name_get_text = "[명] 풍신검";
                break;

            case 33:
                name_get_text = "[명] 제독의 검";
                break;

            case 34:
                name_get_text = "[명] 천신천검";
                break;

            case 35:
                name_get_text = "[명] 감시자의 검";
                break;

            case 36:
                name_get_text = "[명] 드래곤의 본";
                break;

            case 37:
                name_get_text = "[명] 대천성검";
                break;

            case 38:
                name_get_text = "[명] 구성대검";
                break;

            case 39:
                name_get_text = "[명] 마신의 검";
                break;

            case 40:
                name_get_text = "[명] 신의 집행검";
                break;
        }

        return name_get_text;
    }

    /// <summary>
    /// Builds the description line of a weapon option from its code (1 to 17) and rolled value. The
    /// codes match those used by Option_power_cul, the stat calculators and OnCul_Battle_stat.
    /// </summary>
    string Option_info_return(int sel, float num) // 무기 옵션 텍스트 세팅
    {
        string res_text = "";

        // The float is joined with its default ToString, so 2.5 shows as "2.5" and 3 shows as "3".
        // An unknown code returns "".
        switch (sel)
        {
            case 1:
                res_text = "최소 무기 공격력 +" + num;
                break;
            case 2:
                res_text = "최대 무기 공격력 +" + num;
                break;
            case 3:
                res_text = "무기 공격력 +" + num;
                break;
            case 4:
                res_text = "무기 공격력 +" + num + "%";
                break;
            case 5:
                res_text = "초당 공격 횟수 + " + num;
                break;
            case 6:
                res_text = "공격 속도 " + num + "% 증가";
                break;
            case 7:
                res_text = "극대화 확률 +" + num + "%";
                break;
            case 8:
                res_text = "극대화 피해량 +" + num;
                break;
            case 9:
                res_text = "극대화 피해량 +" + num + "%";
                break;
            case 10:
                res_text = "적중 시 생명력 +" + num;
                break;
            case 11:
                res_text = "적에게 주는 피해의 " + num + "%를 생명력으로 전환";
                break;
            case 12:
                res_text = "적중 시 기력 +" + num;
                break;
            case 13:
                res_text = "기력 회복력 +" + num;
                break;
            case 14:
                res_text = "체력 +" + num;
                break;
            case 15:
                res_text = "체력 +" + num + "%";
                break;
            case 16:
                res_text = "기력 +" + num;
                break;
            case 17:
                res_text = "기력 +" + num + "%";
                break;
        }




        return res_text;
    }

    /// <summary>
    /// Rolls the value of a weapon option from its code, the jewel/option level lv and the weapon
    /// level cul_wepone_lv. The integer Random.Range leaves out its upper bound, so Range(1, 04)
    /// gives 1, 2 or 3, and Range(1, 10) gives 1 to 9.
    /// </summary>
    float Option_power_cul(int sel, int lv, int cul_wepone_lv) // 무기 옵션 수치 계산
    {
        float power_cul = 0;
        switch (sel)
        {
            case 1:
                // Example: a roll of 2 on a level-5 weapon with lv 3 gives 2 × 5 × 3 × 75 = 2250
                // minimum attack.
                power_cul = (Random.Range(1, 04)) * cul_wepone_lv * lv * 75; //범위 랜덤값 * 아이템 레벨 * 주얼리 레벨 * 75
                break;
            case 2:
                power_cul = (Random.Range(1, 04)) * cul_wepone_lv * lv * 75; //범위 랜덤값 * 아이템 레벨 * 주얼리 레벨 * 75
                break;
            case 3:
                power_cul = (Random.Range(1, 04)) * cul_wepone_lv * lv * 85; //범위 랜덤값 * 아이템 레벨 * 주얼리 레벨 * 85
                break;
            case 4:
                power_cul = (Random.Range(1, 04)) * cul_wepone_lv * lv * 0.5f; //범위 랜덤값 * 아이템 레벨 * 주얼리 레벨 * 0.5
                break;
            case 5:
                // Example: a roll of 5, weapon level 10 and lv 2 give 5 × 0.08 + (4.2 + 2) × 0.08
                // = 0.4 + 0.496 = 0.896, which the truncation below cuts to 0.89 attacks per
                // second.
                power_cul = (Random.Range(1, 10)) * 0.08f + (cul_wepone_lv * 0.42f + lv) * 0.08f;
                break;
            case 6:
                power_cul = (Random.Range(1, 10)) + (cul_wepone_lv * 0.2f * lv) * 2f;
                break;
            case 7:
                // The critical chance ignores the weapon level. With lv 3 and a roll of 1 to 3,
                // the result is 6, 12 or 18.
                power_cul = (Random.Range(1, 4) * lv * 2);
                break;
            case 8:
                // The lower bound grows with lv, so higher levels get better rolls. With lv 2 the
                // roll is 3 to 9.
                power_cul = (Random.Range(1 + lv, 10) * cul_wepone_lv * lv * 250);
                break;
            case 9:
                power_cul = (Random.Range(4 + lv, 10) * (cul_wepone_lv * 0.12f) * lv * 3f);
                break;
            case 10:
                power_cul = (Random.Range(1, 4) * (cul_wepone_lv * cul_wepone_lv * 0.40f) * lv * 13f);
                break;
            case 11:
                power_cul = (Random.Range(1, 4) * lv * 0.2f);
                break;
            case 12:
                power_cul = 1 + (Random.Range(1, 10) * 0.1f) + (cul_wepone_lv * 0.012f * lv) *2f;
                break;
            case 13:
                // Random.Range(1, 2) can only return 1, so this option is always lv × 0.3.
                power_cul = (Random.Range(1, 2) * lv * 0.3f);
                break;
            case 14:
                power_cul = (Random.Range(1 + lv, 10) * (cul_wepone_lv * 0.8f) * lv * 9f);
                break;
            case 15:
                power_cul = (Random.Range(1, 4) * lv * 0.8f);
                break;
            case 16:
                power_cul = Random.Range(1 + lv, 10) + (cul_wepone_lv * 0.1f * lv) *3f;
                break;
            case 17:
                power_cul = Random.Range(1, 4) * lv * 2.8f;
                break;

        }

        // Cuts the value to two decimals by truncating, not rounding. For example, 0.896 × 100 =
        // 89.6, then 89 × 0.01 = 0.89. Codes outside 1 to 17 stay at 0.
        power_cul = ((int)(power_cul * 100)) * 0.01f;

        return power_cul;
    }

    /// <summary>
    /// Builds a jewel's display name from an adjective chosen by the option code (1 to 23) and a
    /// gem noun chosen by num (1 to 5). For example, option 6 with num 1 gives "찬란한 루비".
    /// </summary>
    string Option_name_return_jewerly(int num, int option) // 주얼리 옵션 이름 반환
    {
        string name_sel_text = "";
        // Several option codes share one adjective, so the name alone does not identify the
        // option. An unknown code adds no adjective.
        switch (option)
        {
            case 1:
                name_sel_text = "신의 ";
                break;
            case 2:
                name_sel_text = "신의 ";
                break;
            case 3:
                name_sel_text = "신의 ";
                break;
            case 4:
                name_sel_text = "신의 ";
                break;
            case 5:
                name_sel_text = "빛바랜 ";
                break;
            case 6:
                name_sel_text = "찬란한 ";
                break;
            case 7:
                name_sel_text = "찬란한 ";
                break;
            case 8:
                name_sel_text = "찬란한 ";
                break;
            case 9:
                name_sel_text = "응축된 ";
                break;
            case 10:
                name_sel_text = "빛바랜 ";
                break;
            case 11:
                name_sel_text = "반짝이는 ";
                break;
            case 12:
                name_sel_text = "반짝이는 ";
                break;
            case 13:
                name_sel_text = "반짝이는 ";
                break;
            case 14:
                name_sel_text = "반짝이는 ";
                break;
            case 15:
                name_sel_text = "광휘의 ";
                break;
            case 16:
                name_sel_text = "광휘의 ";
                break;
            case 17:
                name_sel_text = "섬뜩한 ";
                break;
            case 18:
                name_sel_text = "광휘의 ";
                break;
            case 19:
                name_sel_text = "광휘의 ";
                break;
            case 20:
                name_sel_text = "요정의 ";
                break;
            case 21:
                name_sel_text = "반사되는 ";
                break;
            case 22:
                name_sel_text = "투명한 ";
                break;
            case 23:
                name_sel_text = "두겹의 ";
                break;     
            default:
                break;
        }

        // An unknown gem number adds nothing, so the result can be just the adjective or even "".
        switch (num)
        {
            case 1:
                name_sel_text += "루비";
                break;
            case 2:
                name_sel_text += "에메랄드";
                break;
            case 3:
                name_sel_text += "사파이어";
                break;
            case 4:
                name_sel_text += "자수정";
                break;
            case 5:
                name_sel_text += "토파즈";
                break;
            default:
                break;
        }

        return name_sel_text;
    }

    /// <summary>
    /// Builds a jewel effect's description from its option code and level. The code matches the
    /// socket values used elsewhere in this class, and 0 is the empty socket.
    /// </summary>
    string Option_info_return_jewerly(int num, int lv) // 주얼리 옵션 수치 계산
    {
        string res_text = "";

        switch (num)
        {

            // Code 0 is an empty socket, which matches the socket value 0 drawn with the blank
            // sprite in OnGUI_Jewerly_Update.
            case 0:
                res_text = "빈 홈";
                break;
            case 1:
                res_text = "신의계약 : 제우스, 전기 속성 공격 +" + (lv * 2) + "%";
                break;
            case 2:
                res_text = "신의계약 : 아폴론, 불 속성 공격 +" + (lv * 10000);
                break;
            case 3:
                res_text = "신의계약 : 포세이돈, 적 공격속도 -" + (lv * 0.6f) + "%";
                break;
            case 4:
                res_text = "신의계약 : 하데스, 적중 시 적 체력 감소 -" + (lv * 0.05f) + "%";
                break;
            case 5:
                res_text = "약점공격 : 3회 적중 시 적 체력 감소 -" + (lv * 0.16f) + "%";
                break;
            case 6:
                res_text = "적응력 : 적중 시 공격속도 +" + (lv * 0.7f) + "% (최대 9회 중첩)";
                break;
            case 7:
                res_text = "적응력 : 적중 시 공격력 +" + (lv * 0.7f) + "% (최대 9회 중첩)";
                break;
            case 8:
                res_text = "적응력 : 적중 시 극대화 확률 +" + (lv * 0.12f) + "% (최대 9회 중첩)";
                break;
            case 9:
                res_text = "부위파괴 : 적중 시 적 기절확률 +" + (lv * 0.2f) + "%";
                break;
            case 10:
                res_text = "연속공격 : 적중 시 추가 공격 확률 +" + (lv * 0.8f) + "%";
                break;
            case 11:
                res_text = "자원수집 : 골드획득량 +" + (lv * 2) + "%";
                break;
            case 12:
                res_text = "자원수집 : 아이템 획득 확률 +" + (lv * 0.6f) + "%";
                break;
            case 13:
                res_text = "자원수집 : 경험치 획득량 +" + (lv * 4);
                break;
            case 14:
                res_text = "자원수집 : 경험치 획득량 +" + (lv * 0.7f) + "%";
                break;
            case 15:
                res_text = "광전사 : 전투 시작 후 3초간 공격속도 +" + (lv * 7) + "%";
                break;
            case 16:
                // Two values come from one level, and one of them gets smaller as the level rises.
                // At level 10 the text reads a 40% speed loss (45 − 5) and a 10% crit gain.
                res_text = "집중공격 : 공격속도 -" + (45f - lv * 0.5f) + "%, 극대화 확률 +" + lv + "%";
                break;
            case 17:
                // At level 10 this reads +40% damage dealt and +84% damage taken (100 − 16), so
                // the penalty shrinks as the level rises.
                res_text = "동귀어진 : 공격 피해량 +" + (lv * 4f) + "%, 받는 피해량 +" + (100f - lv * 1.6f) + "%";
                break;
            case 18:
                res_text = "일격 : 3초 간 집중하여 데미지의 " + (lv * 120) + "% 공격";
                break;
            case 19:
                res_text = "버서커 : 분노하여 공격속도 +" + (lv * 4) + "%, 공격력 +" + (lv * 4) + "%";
                break;
            case 20:
                res_text = "페어리의 가호 : 피격 시 일정확률로 " + (lv * 0.3f) + "% 체력 회복";
                break;
            case 21:
                res_text = "반격 : 피격 시 " + (lv * 0.4f) + "% 확률로 피해감소 80%, 1회 반격";
                break;
            case 22:
                res_text = "단단함 : 체력 50% 이하 시 피해감소 +" + (lv * 1.4f) + "%";
                break;
            case 23:
                res_text = "부활 : 사망 시 " + (lv * 2) + "% 체력으로 1회 부활";
                break;
        }

        return res_text;
    }

    /// <summary>
    /// Recomputes the final stats of the weapon being upgraded from its base stats and its four
    /// options. The *_Result totals are set to zero first so repeated calls do not pile up bonuses.
    /// </summary>
    void OnCul_upgrade_weapon_option_Cul()  // 강화시 아이템 무기 옵션 수치 계산
    {
        weapone_att_min_Result = 0;
        weapone_att_max_Result = 0;
        weapone_att_spd_Result = 0;
        weapone_nagu_max_Result = 0;

        for (int i = 0; i < 4; i++)
        {
            // The filter lets codes 1 to 7 through, but only codes 1 to 6 have cases, so the
            // others leave these attack and speed totals unchanged.
            if ((weapone_option_sel[i] > 0) && (weapone_option_sel[i] < 8))
            {
                switch (weapone_option_sel[i])
                {
                    case 1:
                        weapone_att_min_Result += (int)weapone_option_power[i];
                        break;

                    case 2:
                        weapone_att_max_Result += (int)weapone_option_power[i];
                        break;

                    case 3:
                        weapone_att_min_Result += (int)weapone_option_power[i];
                        weapone_att_max_Result += (int)weapone_option_power[i];
                        break;

                    case 4:
                        // A percentage option applies to the base stat only, not to flat bonuses
                        // from other options. A base of 1000 with 12.5 adds (int)125 = 125.
                        weapone_att_min_Result += (int)(weapone_att_min * weapone_option_power[i] * 0.01f);
                        weapone_att_max_Result += (int)(weapone_att_max * weapone_option_power[i] * 0.01f);
                        break;

                    case 5:
                        weapone_att_spd_Result += weapone_option_power[i];
                        break;

                    case 6:
                        weapone_att_spd_Result += weapone_att_spd * weapone_option_power[i] * 0.01f;
                        break;

                }
            }
        }

        weapone_att_min_Result += weapone_att_min;
        weapone_att_max_Result += weapone_att_max;
        weapone_att_spd_Result += weapone_att_spd;
        weapone_nagu_max_Result += weapone_nagu_max;
        // The current weapone_nagu is reset to the newly computed maximum, so it is full after
        // every recalculation.
        weapone_nagu = weapone_nagu_max_Result;

        // Attack speed is truncated to two decimals, in the same way as the option rolls.
        weapone_att_spd_Result = ((int)(weapone_att_spd_Result * 100)) * 0.01f;

    }
    /// <summary>
    /// Same sum as OnCul_upgrade_weapon_option_Cul, but for the equipped weapon. Its totals feed
    /// OnCul_Battle_stat, which calls it. This version leaves the current equip_weapone_nagu alone.
    /// </summary>
    void OnCul_equip_weapon_option_Cul() // 장착 무기 옵션 수치 계산
    {
        equip_weapone_att_min_Result = 0;
        equip_weapone_att_max_Result = 0;
        equip_weapone_att_spd_Result = 0;
        equip_weapone_nagu_max_Result = 0;

        for (int i = 0; i < 4; i++)
        {
            if ((equip_weapone_option_sel[i] > 0) && (equip_weapone_option_sel[i] < 8))
            {
                switch (equip_weapone_option_sel[i])
                {
                    case 1:
                        equip_weapone_att_min_Result += (int)equip_weapone_option_power[i];
                        break;

                    case 2:
                        equip_weapone_att_max_Result += (int)equip_weapone_option_power[i];
                        break;

                    case 3:
                        equip_weapone_att_min_Result += (int)equip_weapone_option_power[i];
                        equip_weapone_att_max_Result += (int)equip_weapone_option_power[i];
                        break;

                    case 4:
                        equip_weapone_att_min_Result += (int)(equip_weapone_att_min * equip_weapone_option_power[i] * 0.01f);
                        equip_weapone_att_max_Result += (int)(equip_weapone_att_max * equip_weapone_option_power[i] * 0.01f);
                        break;

                    case 5:
                        equip_weapone_att_spd_Result += equip_weapone_option_power[i];
                        break;

                    case 6:
                        equip_weapone_att_spd_Result += equip_weapone_att_spd * equip_weapone_option_power[i] * 0.01f;
                        break;

                }
            }
        }

        equip_weapone_att_min_Result += equip_weapone_att_min;
        equip_weapone_att_max_Result += equip_weapone_att_max;
        equip_weapone_att_spd_Result += equip_weapone_att_spd;
        equip_weapone_nagu_max_Result += equip_weapone_nagu_max;

        equip_weapone_att_spd_Result = ((int)(equip_weapone_att_spd_Result * 100)) * 0.01f;
    }
    /// <summary>
    /// Same attack and speed sum for the collection (도감) weapon. It has no nagu total and no speed
    /// truncation.
    /// </summary>
    void OnCul_dogam_weapon_option_Cul() // 도감 무기 옵션 수치 계산
    {
        dogam_weapone_att_min_Result = 0;
        dogam_weapone_att_max_Result = 0;
        dogam_weapone_att_spd_Result = 0;

        for (int i = 0; i < 4; i++)
        {
            if ((dogam_weapone_option_sel[i] > 0) && (dogam_weapone_option_sel[i] < 8))
            {
                switch (dogam_weapone_option_sel[i])
                {
                    case 1:
                        dogam_weapone_att_min_Result += (int)dogam_weapone_option_power[i];
                        break;

                    case 2:
                        dogam_weapone_att_max_Result += (int)dogam_weapone_option_power[i];
                        break;

                    case 3:
                        dogam_weapone_att_min_Result += (int)dogam_weapone_option_power[i];
                        dogam_weapone_att_max_Result += (int)dogam_weapone_option_power[i];
                        break;

                    case 4:
                        dogam_weapone_att_min_Result += (int)(dogam_weapone_att_min * dogam_weapone_option_power[i] * 0.01f);
                        dogam_weapone_att_max_Result += (int)(dogam_weapone_att_max * dogam_weapone_option_power[i] * 0.01f);
                        break;

                    case 5:
                        dogam_weapone_att_spd_Result += dogam_weapone_option_power[i];
                        break;

                    case 6:
                        dogam_weapone_att_spd_Result += dogam_weapone_att_spd * dogam_weapone_option_power[i] * 0.01f;
                        break;

                }
            }
        }

        dogam_weapone_att_min_Result += dogam_weapone_att_min;
        dogam_weapone_att_max_Result += dogam_weapone_att_max;
        dogam_weapone_att_spd_Result += dogam_weapone_att_spd;

    }

    /// <summary>
    /// Rebuilds every battle stat from scratch before a fight. The counters are reset, the equipped
    /// weapon's attack totals are recalculated, options 7 to 17 are added, health and mana are
    /// refilled, and the skill flags are rebuilt from the socketed jewels.
    /// </summary>
    void OnCul_Battle_stat() // 장비, 주얼리 전투 스탯 계산
    {
        // Critical chance starts from a base of 10 before options are added. All other
        // accumulators start at 0, so calling this twice gives the same result.
        player_cri = 10;
        player_cri_plus_damage = 0;
        player_cri_plus_rate = 0;
        player_drain_num = 0;
        player_drain_rate = 0;
        player_drain_mana_num = 0;
        player_drain_mana_rate = 0;
        skill_5_hit_count = 0;
        skill_6_8_hit_count = 0;
        player_hp_up_num = 0;
        player_mp_up_num = 0;
        player_hp_up_rate = 0;
        player_mp_up_rate = 0;
        // Base maximum health grows with the square of the level. Level 1 gives 1000, and level 5
        // gives 1000 + 4 × 5 × 100 = 3000.
        player_hp_max = 1000 + ((player_lv - 1 ) * player_lv * 100);
        // The attack totals are recalculated here, so a battle always uses the current equipped
        // options.
        OnCul_equip_weapon_option_Cul();

        // This pass handles only codes 7 to 17. Codes 1 to 6 have already been counted in
        // OnCul_equip_weapon_option_Cul. Flat values are truncated to int, while the rate fields
        // keep their fractions.
        for (int i = 0; i < 4; i++)
        {
            switch (equip_weapone_option_sel[i])
            {
                case 7:
                    player_cri += (int)equip_weapone_option_power[i];
                    break;
                case 8:
                    player_cri_plus_damage += (int)equip_weapone_option_power[i];
                    break;
                case 9:
                    player_cri_plus_rate += (int)equip_weapone_option_power[i];
                    break;
                case 10:
                    player_drain_num += (int)equip_weapone_option_power[i];
                    break;
                case 11:
                    player_drain_rate += equip_weapone_option_power[i];
                    break;
                case 12:
                    player_drain_mana_num += (int)equip_weapone_option_power[i];
                    break;
                case 13:
                    player_drain_mana_rate += equip_weapone_option_power[i];
                    break;
                case 14:
                    player_hp_up_num += (int)equip_weapone_option_power[i];
                    break;
                case 15:
                    player_hp_up_rate += equip_weapone_option_power[i];
                    break;
                case 16:
                    player_mp_up_num += (int)equip_weapone_option_power[i];
                    break;
                case 17:
                    player_mp_up_rate += equip_weapone_option_power[i];
                    break;

                default:
                    break;
            }
        }

        // The rate applies to the base maximum before the flat bonus is added. A 3000 base with
        // 15% and +200 gives 3000 + 450 + 200 = 3650. Current health and mana are then refilled to
        // these maximums.
        player_hp_max_Result = player_hp_max + (int)(player_hp_max * player_hp_up_rate * .01f) + player_hp_up_num;
        player_hp = player_hp_max_Result;
        player_mp_max_Result = player_mp_max + (int)(player_mp_max * player_mp_up_rate * .01f) + player_mp_up_num;
        player_mp = player_mp_max_Result;

        // Every skill flag is cleared first, so a jewel removed since the last fight no longer
        // grants its skill.
        for(int i = 0; i < skill_sel_on.Length; i++)
        {
            skill_sel_on[i] = false;
            skill_sel_on_lv[i] = 0;
        }

        // Only sockets holding a jewel (value above 0) turn on a skill. Closed (-1) and empty (0)
        // sockets are skipped. The skill index comes from equip_weapone_socket_power_sel, and the
        // skill level from equip_weapone_socket_lv.
        for (int i = 0; i < 3; i++)
        {
            if (equip_weapone_socket[i] > 0)
            {
                skill_sel_on[equip_weapone_socket_power_sel[i]] = true;
                skill_sel_on_lv[equip_weapone_socket_power_sel[i]] = equip_weapone_socket_lv[i];
            }
        }
    }

    /*황금고블린*/

    IEnumerator OnBattleCtrl_Goblin() // 전투 컨트롤 함수 
    {
        // gameover stays true through setup and the three-second countdown. It is cleared only
        // just before the attack coroutines start, and it also stops the main loop below.
        gameover = true;

        // Stats must be rebuilt before the skill_sel_on checks below, because those flags are set
        // here.
        OnCul_Battle_stat();
        Player_Weapon_nagu_Minus();
        OnGUI_Battle_Player_info();

        // goblin_hit_point is zeroed and shown at the start. Its value when the loop ends becomes
        // the gold reward.
        goblin_hit_point = 0;
        goblin_hit_point_Text.gameObject.SetActive(true);
        goblin_hit_point_Text.text = goblin_hit_point.ToString("#,##0");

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

        for (int i = 0; i < battle_item_in_Obj.Length; i++)
        {
            battle_item_in_Obj[i].SetActive(false);
        }

        // The goblin's health is fixed at 100 and does not depend on the player.
        monster_hp_max = 100;
        monster_hp = monster_hp_max;

        monster_name_Text.text = "황금 고블린";
        monster_lv_Text.text = "?";
        OnGUI_Battle_Monster_info();

        player_anim[0].SetTrigger("start"); // 캐릭터 시작 애니메이션

        // Counts 3, 2, 1 at one-second steps, and hides the text between steps.
        for (int i = 0; i < 3; i++)
        {
            Timer_Text.text = (3 - i).ToString();
            Timer_Text.gameObject.SetActive(true);
            yield return new WaitForSeconds(1);

            Timer_Text.text = "";
            Timer_Text.gameObject.SetActive(false);
        }

        // After this point the fight can run, and anything that sets gameover to true ends the
        // main loop early.
        gameover = false;

        if (skill_sel_on[15] == true)
        {
            StartCoroutine(Skill_15());
        }

        StartCoroutine(OnBattle_Player_ATK_goblin());
        StartCoroutine(Player_Recu_mp());

        // The goblin loses one health point every 0.1 seconds, so the fight lasts about 10 seconds
        // unless gameover is set first. The monster UI is refreshed after each tick.
        while ((monster_hp > 0) && !gameover) // 몬스터의 상태에 따른 GUI 업데이트
        {
            monster_hp--;
            yield return new WaitForSeconds(0.1f);
            OnGUI_Battle_Monster_info();
        }

        // Switching the effect off and then on makes it re-enable even if it was still active from
        // the previous fight.
        Monster_Die_Effect.SetActive(false);
        Monster_Die_Effect.SetActive(true);

        monster_anim[0].SetBool("die", true);
        player_anim[0].SetTrigger("win");
        gameover = true;
        position_battle = 0;


        // The battle counter goes up by one per win but never passes 10.
        if (add_reward_battle_count < 10)
        {
            add_reward_battle_count++;
        }

        if (effect_audio_On)
        {
            battle_clear_audio_sourse_obj[1].Play();
        }
        yield return new WaitForSeconds(1.5f);

        // With skill 11 on, the gold bonus is skill level × 2% of the hit total. For example, 5000
        // hits with level 10 pay 5000 + 1000 = 6000 gold. This matches the jewel text "골드획득량
        // +lv*2%".
        if (skill_sel_on[11] == true)
        {
            player_gold += goblin_hit_point + ((int)(goblin_hit_point * skill_sel_on_lv[11] *2 * 0.01f));

            player_item_get_Anim[0].Play(0);
        }
        else
        {
            player_gold += goblin_hit_point;
            player_item_get_Anim[0].Play(0);
        }

        OnGUI_Player_info();

        // Progress is saved only after the gold has been added, so the reward is in the saved
        // data.
        Player_Save_Func();

        // The hit total is zeroed after payout so the next goblin battle starts fresh. The counter
        // text is cleared after Battle_Clear.
        goblin_hit_point = 0;

        Battle_Clear();
        goblin_hit_point_Text.text = "";
    }







}
