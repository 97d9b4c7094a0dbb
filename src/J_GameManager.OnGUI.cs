/*
 * Keeps the warphole, weapon upgrade, equipped weapon and collection (dogam) screens in sync with
 * fields of the partial J_GameManager. Each weapon screen method first calls its
 * OnCul_..._option_Cul routine. It then writes level, a grade label, a colour-tinted name,
 * durability, attack figures, option rows and socket rows into Unity UI elements. Each weapon
 * screen method ends with OnGUI_Player_info, which refreshes the shared level, experience and
 * currency bar. The weapon grade (1 to 5) picks a rich-text colour and background tint. The level
 * band (1-15, 16-30 or 31-40) picks the weapon class word. The upgrade screen also derives sale
 * price, success rate and upgrade material cost from weapone_lv alone.
 */
using LitJson;
using Spine;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Security.Cryptography;
using UnityEngine.Purchasing;
using UnityEngine.Advertisements;

public partial class J_GameManager : MonoBehaviour,IStoreListener
{
    /// <summary>
    /// Disables every warphole button, then re-enables the first player_warphole_lv of them, so
    /// only unlocked entries stay clickable. For example, player_warphole_lv = 3 leaves buttons 0,
    /// 1 and 2 active. The value must not exceed warphole_button.Length, or the second loop indexes
    /// past the array.
    /// </summary>
    public void OnClicked_Warphole_button_setting()
    {
		for (int i = 0; i < warphole_button.Length; i++)
		{
			warphole_button[i].interactable = false;
		}

        for (int i = 0; i < player_warphole_lv; i++)
        {
			warphole_button[i].interactable = true;
		}
	}

	////////////////////////////    	업그레이드 무기 화면 업데이트 하기    ////////////////////////////
	#region 업그레이드 무기 화면 업데이트 하기
	private void OnGUI_weapone_upgrade()
    {
		// Called ahead of every read of the *_Result fields below, so the durability and attack
		// figures shown come from this run rather than an earlier one.
		OnCul_upgrade_weapon_option_Cul();
		// A broken weapon swaps the normal upgrade panel and button for the failure panel, button
		// and blinder; the two sets are toggled as exact opposites.
		if (weapone_broken)
        {
			weapone_up_go_Obj.SetActive(false);
			weapone_up_fail_Obj.SetActive(true);
			weapone_up_go_button_Obj.SetActive(false);
			weapone_up_fail_button_Obj.SetActive(true);
			weapone_up_fail_blinder_Obj.SetActive(true);
		}
        else
        {
			weapone_up_go_Obj.SetActive(true);
			weapone_up_fail_Obj.SetActive(false);
			weapone_up_go_button_Obj.SetActive(true);
			weapone_up_fail_button_Obj.SetActive(false);
			weapone_up_fail_blinder_Obj.SetActive(false);
		}
			weapone_name_Text.text = weapon_name_return(weapone_lv);
			weapone_lv_Text.text = "아이템 레벨 : " + weapone_lv;

			// The sprite table is indexed by level minus one, so levels 0 and 1 both show
			// weapone_Img[0]. Level 40 needs at least 40 sprites.
			if (weapone_lv != 0)
			{
				weapone_sword_Img.sprite = weapone_Img[weapone_lv - 1];
			}
			else
			{
				weapone_sword_Img.sprite = weapone_Img[weapone_lv];
			}

			// Grade 1 to 5 sets the colour used for both the grade label and the name, plus a
			// matching background tint at alpha 60/255 (about 0.24). Within each grade, the level
			// band chooses the label word. A grade outside 1 to 5 leaves all three untouched.
			switch (weapone_grade)
			{
				case 1:
					if (weapone_lv >= 1 && weapone_lv <= 15)
					{
						weapone_grade_Text.text = "<color=#FFFFFFFF>일반 단검</color>";
					}
					else if (weapone_lv >= 16 && weapone_lv <= 30)
					{
						weapone_grade_Text.text = "<color=#FFFFFFFF>일반 대도</color>";
					}
					else if (weapone_lv >= 31 && weapone_lv <= 40)
					{
						weapone_grade_Text.text = "<color=#FFFFFFFF>일반 검</color>";
					}
					weapone_name_Text.text = "<color=#FFFFFFFF>" + weapone_name_Text.text + "</color>";
					weapone_back_Img.color = new Color(38.0f / 255.0f, 20.0f / 255.0f, 1.0f / 255.0f, 60.0f / 255.0f);
					break;
				case 2:
					if (weapone_lv >= 1 && weapone_lv <= 15)
					{
						weapone_grade_Text.text = "<color=#7266F2FF>고급 단검</color>";
					}
					else if (weapone_lv >= 16 && weapone_lv <= 30)
					{
						weapone_grade_Text.text = "<color=#7266F2FF>고급 대도</color>";
					}
					else if (weapone_lv >= 31 && weapone_lv <= 40)
					{
						weapone_grade_Text.text = "<color=#7266F2FF>고급 검</color>";
					}
					weapone_name_Text.text = "<color=#7266F2FF>" + weapone_name_Text.text + "</color>";
					weapone_back_Img.color = new Color(114.0f / 255.0f, 102.0f / 255.0f, 242.0f / 255.0f, 60.0f / 255.0f);
					break;
				case 3:
					if (weapone_lv >= 1 && weapone_lv <= 15)
					{
						weapone_grade_Text.text = "<color=#62CC61FF>희귀 단검</color>";
					}
					else if (weapone_lv >= 16 && weapone_lv <= 30)
					{
						weapone_grade_Text.text = "<color=#62CC61FF>희귀 대도</color>";
					}
					else if (weapone_lv >= 31 && weapone_lv <= 40)
					{
						weapone_grade_Text.text = "<color=#62CC61FF>희귀 검</color>";
					}
					weapone_name_Text.text = "<color=#62CC61FF>" + weapone_name_Text.text + "</color>";
					weapone_back_Img.color = new Color(98.0f / 255.0f, 204.0f / 255.0f, 97.0f / 255.0f, 60.0f / 255.0f);
					break;
				case 4:
					if (weapone_lv >= 1 && weapone_lv <= 15)
					{
						weapone_grade_Text.text = "<color=#F266DBFF>유물 단검</color>";
					}
					else if (weapone_lv >= 16 && weapone_lv <= 30)
					{
						weapone_grade_Text.text = "<color=#F266DBFF>유물 대도</color>";
					}
					else if (weapone_lv >= 31 && weapone_lv <= 40)
					{
						weapone_grade_Text.text = "<color=#F266DBFF>유물 검</color>";
					}
					weapone_name_Text.text = "<color=#F266DBFF>" + weapone_name_Text.text + "</color>";
					weapone_back_Img.color = new Color(242.0f / 255.0f, 102.0f / 255.0f, 219.0f / 255.0f, 60.0f / 255.0f);
					break;
				case 5:
					if (weapone_lv >= 1 && weapone_lv <= 15)
					{
						weapone_grade_Text.text = "<color=#FF7830FF>전설 단검</color>";
					}
					else if (weapone_lv >= 16 && weapone_lv <= 30)
					{
						weapone_grade_Text.text = "<color=#FF7830FF>전설 대도</color>";
					}
					else if (weapone_lv >= 31 && weapone_lv <= 40)
					{
						weapone_grade_Text.text = "<color=#FF7830FF>전설 검</color>";
					}
					weapone_name_Text.text = "<color=#FF7830FF>" + weapone_name_Text.text + "</color>";
					weapone_back_Img.color = new Color(255.0f / 255.0f, 120.0f / 255.0f, 48.0f / 255.0f, 60.0f / 255.0f);
					break;
			}
			weapone_nagu_Text.text = "<color=#D3C694FF>내구도:</color>" + weapone_nagu + "/" + weapone_nagu_max_Result;
			// Displayed damage is the average hit times attack speed. For example, min 10, max 20
			// and speed 1.5 give (20 + 10) * 0.5 * 1.5 = 22.5, shown as "22.5". With the "#.0"
			// format a value below 1 prints without a leading zero, such as ".5".
			weapone_att_result_Text.text = ((weapone_att_max_Result + weapone_att_min_Result) * 0.5f * weapone_att_spd_Result).ToString("#.0");
			weapone_att_Text.text = "" + weapone_att_min_Result + "~" + weapone_att_max_Result;
			weapone_att_spd_Text.text = "" + weapone_att_spd_Result.ToString("#.00");

			if (weapone_lv > 1)
			{
				weapone_sel_go_Button.interactable = true;
			}

			// A weapon of grade g shows g - 1 option rows, so grade 1 shows none and grade 5 shows
			// four. Each row's option level must be 1 to 5, because it selects
			// weapone_option_Img[level - 1] and one of the five colours below.
			for (int i = 0; i < weapone_grade - 1; i++)
			{
				weapone_option_sel_Obj[i].SetActive(true);
				weapone_option_sel_Img[i].sprite = weapone_option_Img[weapone_option_lv[i] - 1];
				// Truncates the stored option power to two decimals and writes it back into the
				// field, not only the text. For example, 1.237 becomes (int)123.7 = 123, then
				// 1.23.
				weapone_option_power[i] = ((int)(weapone_option_power[i] * 100)) * 0.01f;
				weapone_option_power_Text[i].text = Option_info_return(weapone_option_sel[i], weapone_option_power[i]);

				switch (weapone_option_lv[i])
				{
					case 1:
						weapone_option_power_Text[i].text = "<color=#FFFFFFFF>" + weapone_option_power_Text[i].text + "</color>";
						break;
					case 2:
						weapone_option_power_Text[i].text = "<color=#7266F2FF>" + weapone_option_power_Text[i].text + "</color>";
						break;
					case 3:
						weapone_option_power_Text[i].text = "<color=#62CC61FF>" + weapone_option_power_Text[i].text + "</color>";
						break;
					case 4:
						weapone_option_power_Text[i].text = "<color=#F266DBFF>" + weapone_option_power_Text[i].text + "</color>";
						break;
					case 5:
						weapone_option_power_Text[i].text = "<color=#FF7830FF>" + weapone_option_power_Text[i].text + "</color>";
						break;
				}
			}

			// The sale price is (lv - 1)^3 * 1000 with a multiplier chosen by band: x1 below 16,
			// x2 for 16-30, x4 for 31-37, x6 for 38-39 and x8 at 40. For example, lv 10 gives 9 *
			// 9 * 1000 * 9 = 729,000.
			if (weapone_lv == 40)
			{
				weapone_price = (weapone_lv - 1) * (weapone_lv - 1) * 1000 * (weapone_lv - 1) * 8;
			}
			else if (weapone_lv >= 38)
			{
				weapone_price = (weapone_lv - 1) * (weapone_lv - 1) * 1000 * (weapone_lv - 1) * 6;
			}
			else if (weapone_lv >= 31)
			{
				weapone_price = (weapone_lv - 1) * (weapone_lv - 1) * 1000 * (weapone_lv - 1) * 4;
			}
			else if (weapone_lv >= 16)
			{
				weapone_price = (weapone_lv - 1) * (weapone_lv - 1) * 1000 * (weapone_lv - 1) * 2;
			}
			else
			{
				weapone_price = (weapone_lv - 1) * (weapone_lv - 1) * 1000 * (weapone_lv - 1);
			}

			// Prices of ten million or more are shown in units of 10,000 with the 만원 suffix. For
			// example, lv 20 gives 19^3 * 1000 * 2 = 13,718,000, which is shown divided by 10,000.
			if (weapone_price >= 10000000)
			{
				weapone_price_Text.text = "" + (weapone_price / 10000).ToString("#,##0") + "만원";
			}
			else
			{
				weapone_price_Text.text = "" + weapone_price.ToString("#,##0") + "원";
			}
			int up_per = 0;

			// The success rate is 101 - 2 * (next level). From a next level of 31 it also loses
			// three points per level above 30. For example, lv 10 gives 101 - 22 = 79%. Lv 30
			// gives 101 - 62 = 39, minus (1 * 2 + 1) = 36%. Lv 35 gives 101 - 72 = 29, minus 18 =
			// 11%.
			up_per = 101 - ((weapone_lv) + 1) * 2;
			if ((weapone_lv) + 1 >= 31)
			{
				up_per -= (((weapone_lv) + 1 + 10) - 40) * 2 + (((weapone_lv) + 1 + 10) - 40);
			}
			// Any rate that falls to zero or below is raised to 1%. For example, lv 39 computes 21
			// - 30 = -9 and shows 1%. The exception is level 40, which is forced to 0% just below.
			if (up_per <= 0)
			{
				up_per = 1;
			}

			// Level 40 is the cap. The upgrade button is disabled there and enabled at every other
			// level.
			if (weapone_lv == 40)
			{
				up_per = 0;
				weapone_up_go_Button.interactable = false;
			}
			else
			{
				weapone_up_go_Button.interactable = true;
			}

			// A socket value of -1 means empty. Filled sockets are made visible with
			// jewerly_option_Img[0] regardless of jewel type. Rows for empty sockets are not
			// hidden here, so they keep whatever active state they already had.
			for (int i = 0; i < 3; i++)
			{
				if (weapone_socket[i] != -1)
				{
					weapone_socket_sel_Obj[i].SetActive(true);
					weapone_socket_Img[i].sprite = jewerly_option_Img[0];
				}
			}
			weapone_up_rate_Text.text = "" + up_per + "%";
			// The order of these checks matters. Levels 5, 10, 20 and 25 cost a counted amount of
			// material sprite 2. Level 15 and level 30 cost 3 of sprites 7 and 8. Levels 39 and 40
			// are tested before 35 and the 31+ band, so they take sprite 10. Level 35 costs a flat
			// 10,000,000 in gold. Levels 31 to 38 otherwise take sprite 9.
			if (weapone_lv == 5)
			{
				weapone_upgrade_jaryo_Img.sprite = jaryo_Img[2];
				weapone_up_price = 10;
				weapone_up_price_Text.text = "" + weapone_up_price.ToString("#,##0");
			}
			else if (weapone_lv == 10)
			{
				weapone_upgrade_jaryo_Img.sprite = jaryo_Img[2];
				weapone_up_price = 30;
				weapone_up_price_Text.text = "" + weapone_up_price.ToString("#,##0");
			}
			else if (weapone_lv == 20)
			{
				weapone_upgrade_jaryo_Img.sprite = jaryo_Img[2];
				weapone_up_price = 70;
				weapone_up_price_Text.text = "" + weapone_up_price.ToString("#,##0");
			}
			else if (weapone_lv == 25)
			{
				weapone_upgrade_jaryo_Img.sprite = jaryo_Img[2];
				weapone_up_price = 120;
				weapone_up_price_Text.text = "" + weapone_up_price.ToString("#,##0");
			}
			else if (weapone_lv == 15)
			{
				weapone_upgrade_jaryo_Img.sprite = jaryo_Img[7];
				weapone_up_price = 3;
				weapone_up_price_Text.text = "" + weapone_up_price.ToString("#,##0") + "개";
			}
			else if (weapone_lv == 30)
			{
				weapone_upgrade_jaryo_Img.sprite = jaryo_Img[8];
				weapone_up_price = 3;

				weapone_up_price_Text.text = "" + weapone_up_price.ToString("#,##0") + "개";
			}
			else if (weapone_lv >= 39)
			{
				weapone_upgrade_jaryo_Img.sprite = jaryo_Img[10];
				weapone_up_price = 3;
				weapone_up_price_Text.text = "" + weapone_up_price.ToString("#,##0") + "개";
			}
			else if(weapone_lv == 35)
			{
				weapone_upgrade_jaryo_Img.sprite = jaryo_Img[0];
				weapone_up_price = 10000000;
				weapone_up_price_Text.text = "" + weapone_up_price.ToString("#,##0") + "원";
			}
			else if (weapone_lv >= 31)
			{
				weapone_upgrade_jaryo_Img.sprite = jaryo_Img[9];
				weapone_up_price = 3;
				weapone_up_price_Text.text = "" + weapone_up_price.ToString("#,##0") + "개";
			}
			else
			{
				weapone_upgrade_jaryo_Img.sprite = jaryo_Img[0];
				// At every other level the cost is gold: (lv + 1)^2 * 100 * lv. For example, lv 3
				// gives 4 * 4 * 100 * 3 = 4,800, and lv 0 costs nothing.
				weapone_up_price = (weapone_lv + 1) * (weapone_lv + 1) * 100 * (weapone_lv);
				weapone_up_price_Text.text = "" + weapone_up_price.ToString("#,##0") + "원";
			}

			// The restore cost and the material yield both scale linearly at two per level. For
			// example, lv 12 shows 24 for each.
			weapone_bokgu_price = weapone_lv * 2;
			weapone_bokgu_price_Text.text = "" + weapone_bokgu_price.ToString("#,##0");
			weapone_jaryo_num = weapone_lv * 2;
			weapone_jaryo_num_Text.text = "" + weapone_jaryo_num.ToString("#,##0");

			Debug.Log("업그레이드 무기 화면 업데이트 완료");

			// Refreshes the shared player bar last, so any currency values changed before this
			// screen update are shown as well.
			OnGUI_Player_info();
	}
    #endregion

    /// <summary>
    /// Writes the player's level, name, experience and every currency counter into the header UI.
    /// Every weapon screen update in this file calls it, and it can also be called on its own.
    /// </summary>
    public void OnGUI_Player_info()
    {
        player_lv_Text.text = "Lv." + player_lv.ToString("#,##0");
        player_name_Text.text = player_name;
        // The cast to float keeps the division from truncating to an integer. For example, 250 /
        // 1000 fills the bar to 0.25.
        player_exp_Img.fillAmount = (float)player_exp / player_exp_max;
        player_exp_Text.text = "" + player_exp.ToString("#,##0") + "/" + player_exp_max.ToString("#,##0");
        player_gold_Text.text = "" + player_gold.ToString("#,##0");
        player_cash_Text.text = "" + player_cash.ToString("#,##0");
        player_jaryo_Text.text = "" + player_jaryo.ToString("#,##0");
		player_bokgu_Text.text = "" + player_bokgu.ToString("#,##0");
		player_REoption_Text.text = "" + player_REoption.ToString("#,##0");
		player_ticket_Text.text = "" + player_ticket.ToString("#,##0");

		// Exactly five upgrade-material counters are shown. Both player_up_jaryo and
		// player_up_jaryo_Text must have at least five entries.
		for (int i = 0; i < 5; i++)
		{
			player_up_jaryo_Text[i].text = "" + player_up_jaryo[i].ToString("#,##0");
		}
	}
	////////////////////////////    	착용 무기 화면 업데이트 하기    ////////////////////////////
	#region 착용 무기 화면 업데이트 하기
	public void OnGUI_equip_weapone()
    {
		// Called ahead of every read of the equip_*_Result fields below, mirroring the upgrade
		// screen.
		OnCul_equip_weapon_option_Cul();
		// Any equipped weapon hides the "no weapon" blinder and shows the upgrade button. Nothing
		// here turns them back on when the level is 0.
		if (equip_weapone_lv >= 1)
        {
			equip_weapone_NOweapone_blinder.SetActive(false);
			equip_weapone_up_button_Obj.SetActive(true);
			equip_weapone_equip_Text.text = "착용 중";
		}

		equip_weapone_name_Text.text = weapon_name_return(equip_weapone_lv);
        equip_weapone_lv_Text.text = "아이템 레벨 : " + equip_weapone_lv;

        if (equip_weapone_lv != 0)
        {
			equip_weapone_sword_Img.sprite = weapone_Img[equip_weapone_lv - 1];
		}
        else
        {
			equip_weapone_sword_Img.sprite = weapone_Img[equip_weapone_lv];
		}
		

		// Same grade and level-band table as the upgrade screen. The difference is that grade 5
		// text here uses a different orange from its background tint.
		switch (equip_weapone_grade)
        {
            case 1:
			    if (equip_weapone_lv >= 1 && equip_weapone_lv <= 15)
			    {
				    equip_weapone_grade_Text.text = "<color=#FFFFFFFF>일반 단검</color>";
			    }
			    else if (equip_weapone_lv >= 16 && equip_weapone_lv <= 30)
			    {
				    equip_weapone_grade_Text.text = "<color=#FFFFFFFF>일반 대도</color>";
			    }
			    else if (equip_weapone_lv >= 31 && equip_weapone_lv <= 40)
			    {
				    equip_weapone_grade_Text.text = "<color=#FFFFFFFF>일반 검</color>";
			    }
			    equip_weapone_name_Text.text = "<color=#FFFFFFFF>" + equip_weapone_name_Text.text + "</color>";
			    equip_weapone_back_Img.color = new Color(38.0f / 255.0f, 20.0f / 255.0f, 1.0f / 255.0f, 60.0f / 255.0f);
			    break;
		    case 2:
			    if (equip_weapone_lv >= 1 && equip_weapone_lv <= 15)
			    {
				    equip_weapone_grade_Text.text = "<color=#7266F2FF>고급 단검</color>";
			    }
			    else if (equip_weapone_lv >= 16 && equip_weapone_lv <= 30)
			    {
				    equip_weapone_grade_Text.text = "<color=#7266F2FF>고급 대도</color>";
			    }
			    else if (equip_weapone_lv >= 31 && equip_weapone_lv <= 40)
			    {
				    equip_weapone_grade_Text.text = "<color=#7266F2FF>고급 검</color>";
			    }
			    equip_weapone_name_Text.text = "<color=#7266F2FF>" + equip_weapone_name_Text.text + "</color>";
			    equip_weapone_back_Img.color = new Color(114.0f / 255.0f, 102.0f / 255.0f, 242.0f / 255.0f, 60.0f / 255.0f);
			    break;
		    case 3:
			    if (equip_weapone_lv >= 1 && equip_weapone_lv <= 15)
			    {
				    equip_weapone_grade_Text.text = "<color=#62CC61FF>희귀 단검</color>";
			    }
			    else if (equip_weapone_lv >= 16 && equip_weapone_lv <= 30)
			    {
				    equip_weapone_grade_Text.text = "<color=#62CC61FF>희귀 대도</color>";
			    }
			    else if (equip_weapone_lv >= 31 && equip_weapone_lv <= 40)
			    {
				    equip_weapone_grade_Text.text = "<color=#62CC61FF>희귀 검</color>";
			    }
			    equip_weapone_name_Text.text = "<color=#62CC61FF>" + equip_weapone_name_Text.text + "</color>";
			    equip_weapone_back_Img.color = new Color(98.0f / 255.0f, 204.0f / 255.0f, 97.0f / 255.0f, 60.0f / 255.0f);
			    break;
		    case 4:
			    if (equip_weapone_lv >= 1 && equip_weapone_lv <= 15)
			    {
				    equip_weapone_grade_Text.text = "<color=#F266DBFF>유물 단검</color>";
			    }
			    else if (equip_weapone_lv >= 16 && equip_weapone_lv <= 30)
			    {
				    equip_weapone_grade_Text.text = "<color=#F266DBFF>유물 대도</color>";
			    }
			    else if (equip_weapone_lv >= 31 && equip_weapone_lv <= 40)
			    {
				    equip_weapone_grade_Text.text = "<color=#F266DBFF>유물 검</color>";
			    }
			    equip_weapone_name_Text.text = "<color=#F266DBFF>" + equip_weapone_name_Text.text + "</color>";
			    equip_weapone_back_Img.color = new Color(242.0f / 255.0f, 102.0f / 255.0f, 219.0f / 255.0f, 60.0f / 255.0f);
			    break;
		    case 5:
			    if (equip_weapone_lv >= 1 && equip_weapone_lv <= 15)
			    {
				    equip_weapone_grade_Text.text = "<color=#F2A666FF>전설 단검</color>";
			    }
			    else if (equip_weapone_lv >= 16 && equip_weapone_lv <= 30)
			    {
				    equip_weapone_grade_Text.text = "<color=#F2A666FF>전설 대도</color>";
			    }
			    else if (equip_weapone_lv >= 31 && equip_weapone_lv <= 40)
			    {
				    equip_weapone_grade_Text.text = "<color=#F2A666FF>전설 검</color>";
			    }
			    equip_weapone_name_Text.text = "<color=#F2A666FF>" + equip_weapone_name_Text.text + "</color>";
			    equip_weapone_back_Img.color = new Color(255.0f / 255.0f, 120.0f / 255.0f, 48.0f / 255.0f, 60.0f / 255.0f);
			    break;
	    }
	    equip_weapone_nagu_Text.text = "<color=#D3C694FF>내구도:</color>" + equip_weapone_nagu + "/" + equip_weapone_nagu_max_Result;
	    equip_weapone_att_result_Text.text = ((equip_weapone_att_max_Result + equip_weapone_att_min_Result) * 0.5f * equip_weapone_att_spd_Result).ToString("#.0");
	    equip_weapone_att_Text.text = "" + equip_weapone_att_min_Result + "~" + equip_weapone_att_max_Result;
	    equip_weapone_att_spd_Text.text = "" + equip_weapone_att_spd_Result.ToString("#.00");
	
	    // Fills g - 1 option rows for grade g, as on the upgrade screen. Here the option power is
	    // displayed as stored, not truncated. The rows are activated in a separate loop that
	    // follows.
	    for (int i = 0; i < equip_weapone_grade - 1; i++)
	    {
		    equip_weapone_option_sel_Img[i].sprite = weapone_option_Img[equip_weapone_option_lv[i] - 1];
		    equip_weapone_option_power_Text[i].text = Option_info_return(equip_weapone_option_sel[i], equip_weapone_option_power[i]);

		    switch (equip_weapone_option_lv[i])
		    {
			    case 1:
				    equip_weapone_option_power_Text[i].text = "<color=#FFFFFFFF>" + equip_weapone_option_power_Text[i].text + "</color>";
				    break;
			    case 2:
				    equip_weapone_option_power_Text[i].text = "<color=#7266F2FF>" + equip_weapone_option_power_Text[i].text + "</color>";
				    break;
			    case 3:
				    equip_weapone_option_power_Text[i].text = "<color=#62CC61FF>" + equip_weapone_option_power_Text[i].text + "</color>";
				    break;
			    case 4:
				    equip_weapone_option_power_Text[i].text = "<color=#F266DBFF>" + equip_weapone_option_power_Text[i].text + "</color>";
				    break;
			    case 5:
				    equip_weapone_option_power_Text[i].text = "<color=#FF7830FF>" + equip_weapone_option_power_Text[i].text + "</color>";
				    break;
		    }
	    }
	    for(int i = 0; i < equip_weapone_grade - 1; i++)
	    {
		    equip_weapone_option_sel_Obj[i].SetActive(true);
	    }

	    // Filled sockets (value other than -1) show the jewel's own sprite, chosen by the socket
	    // value, along with its effect text from the stored power and level. Empty sockets are not
	    // touched.
	    for (int i = 0; i < 3; i++)
	    {
		    if (equip_weapone_socket[i] != -1)
		    {
			    equip_weapone_socket_sel_Obj[i].SetActive(true);
			    equip_weapone_socket_power_sel_Text[i].text = "" + Option_info_return_jewerly(equip_weapone_socket_power_sel[i], equip_weapone_socket_lv[i]);
			    equip_weapone_socket_Img[i].sprite = jewerly_option_Img[equip_weapone_socket[i]];
		    }
	    }
	    equip_weapone_price = equip_weapone_lv * 2;
	    equip_weapone_price_Text.text = "" + equip_weapone_price.ToString("#,##0");

	    // The upgrade cost is level * grade * 3. For example, lv 10 at grade 3 gives 90. Only
	    // grades below 5 display it.
	    equip_weapone_up_price = equip_weapone_lv * equip_weapone_grade * 3;
	    if (equip_weapone_grade < 5)
	    {
		    equip_weapone_up_price_Text.text = "" + equip_weapone_up_price.ToString("#,##0");
	    }
	    else
	    {
		    // At grade 5 the same label shows a repair cost instead: missing durability * level *
		    // 1000. For example, max 100, current 80 and lv 10 give 200,000. The
		    // equip_weapone_up_price field still holds the level * grade * 3 value.
		    equip_weapone_up_price_Text.text = "" + ((equip_weapone_nagu_max_Result - equip_weapone_nagu) * equip_weapone_lv * 1000).ToString("#,##0");
	    }

	    // Grade 5 is the top grade, so the upgrade button is hidden and the repair button replaces
	    // it. Repair is disabled only when durability is exactly at its maximum.
	    if (equip_weapone_grade >=5)
	    {
		    equip_weapone_up_go_Button.interactable = false;
		    equip_weapone_up_go_Button.gameObject.SetActive(false);
		    equip_weapone_repair_Button.gameObject.SetActive(true);

		    if (equip_weapone_nagu == equip_weapone_nagu_max_Result)
		    {
			    equip_weapone_repair_Button.interactable = false;
		    }
		    else
		    {
			    equip_weapone_repair_Button.interactable = true;
		    }

		    equip_weapon_up_Img.sprite = jaryo_Img[0];
	    }
	    else
	    {
		    equip_weapone_up_go_Button.interactable = true;
		    equip_weapone_up_go_Button.gameObject.SetActive(true);
		    equip_weapone_repair_Button.gameObject.SetActive(false);

		    equip_weapon_up_Img.sprite = jaryo_Img[2];
	    }

	    OnGUI_Player_info();
	}
    #endregion

    ////////////////////////////    	도감 화면 업데이트 하기    ////////////////////////////
    #region 도감 화면 업데이트 하기
    public void OnGUI_dogam_bool()
    {
	    // dogam_button and dogam_main_weapon_Img must be at least as long as dogam_on, since all
	    // three are indexed in step. Discovered entries get a clickable button and an untinted
	    // image. Undiscovered ones are unclickable and tinted fully black at full opacity, which
	    // leaves a silhouette.
	    for (int i = 0; i < dogam_on.Length; i++)
	    {
		    if (dogam_on[i])
		    {
			    dogam_button[i].interactable = true;
			    dogam_main_weapon_Img[i].color = new Color(255.0f / 255.0f, 255.0f / 255.0f, 255.0f / 255.0f, 255.0f / 255.0f);
		    }
		    else
		    {
			    dogam_button[i].interactable = false;
			    dogam_main_weapon_Img[i].color = new Color(0.0f / 255.0f, 0.0f / 255.0f, 0.0f / 255.0f, 255.0f / 255.0f);
		    }
	    }
    }

    private void OnGUI_dogam_weapone()
    {
		// Runs the collection-weapon calculation first, so the *_Result fields shown below reflect
		// the selected collection entry.
		OnCul_dogam_weapon_option_Cul();
		dogam_weapone_name_Text.text = weapon_name_return(dogam_weapone_lv);
		dogam_weapone_lv_Text.text = "아이템 레벨 : " + dogam_weapone_lv;

		if (dogam_weapone_lv != 0)
		{
			dogam_weapone_sword_Img.sprite = weapone_Img[dogam_weapone_lv - 1];
		}
		else
		{
			dogam_weapone_sword_Img.sprite = weapone_Img[dogam_weapone_lv];
		}

		// Same grade and level-band table as the other screens. Grades 2 to 5 here also have a
		// fallback: a level outside 1 to 40 gets the bare tier word. Grade 1 has no fallback, so
		// its label keeps its previous text in that case.
		switch (dogam_weapone_grade)
		{
			case 1:
				if (dogam_weapone_lv >= 1 && dogam_weapone_lv <= 15)
				{
					dogam_weapone_grade_Text.text = "<color=#FFFFFFFF>일반 단검</color>";
				}
				else if (dogam_weapone_lv >= 16 && dogam_weapone_lv <= 30)
				{
					dogam_weapone_grade_Text.text = "<color=#FFFFFFFF>일반 대도</color>";
				}
				else if (dogam_weapone_lv >= 31 && dogam_weapone_lv <= 40)
				{
					dogam_weapone_grade_Text.text = "<color=#FFFFFFFF>일반 검</color>";
				}
				dogam_weapone_name_Text.text = "<color=#FFFFFFFF>" + dogam_weapone_name_Text.text + "</color>";
				dogam_weapone_back_Img.color = new Color(38.0f / 255.0f, 20.0f / 255.0f, 1.0f / 255.0f, 60.0f / 255.0f);
				break;
			case 2:
				if (dogam_weapone_lv >= 1 && dogam_weapone_lv <= 15)
				{
					dogam_weapone_grade_Text.text = "<color=#7266F2FF>고급 단검</color>";
				}
				else if (dogam_weapone_lv >= 16 && dogam_weapone_lv <= 30)
				{
					dogam_weapone_grade_Text.text = "<color=#7266F2FF>고급 대도</color>";
				}
				else if (dogam_weapone_lv >= 31 && dogam_weapone_lv <= 40)
				{
					dogam_weapone_grade_Text.text = "<color=#7266F2FF>고급 검</color>";
				}
				else
				{
					dogam_weapone_grade_Text.text = "<color=#7266F2FF>고급</color>";
				}
				dogam_weapone_name_Text.text = "<color=#7266F2FF>" + dogam_weapone_name_Text.text + "</color>";
				dogam_weapone_back_Img.color = new Color(114.0f / 255.0f, 102.0f / 255.0f, 242.0f / 255.0f, 60.0f / 255.0f);
				break;
			case 3:
				if (dogam_weapone_lv >= 1 && dogam_weapone_lv <= 15)
				{
					dogam_weapone_grade_Text.text = "<color=#62CC61FF>희귀 단검</color>";
				}
				else if (dogam_weapone_lv >= 16 && dogam_weapone_lv <= 30)
				{
					dogam_weapone_grade_Text.text = "<color=#62CC61FF>희귀 대도</color>";
				}
				else if (dogam_weapone_lv >= 31 && dogam_weapone_lv <= 40)
				{
					dogam_weapone_grade_Text.text = "<color=#62CC61FF>희귀 검</color>";
				}
				else
				{
					dogam_weapone_grade_Text.text = "<color=#62CC61FF>희귀</color>";
				}
				dogam_weapone_name_Text.text = "<color=#62CC61FF>" + dogam_weapone_name_Text.text + "</color>";
				dogam_weapone_back_Img.color = new Color(98.0f / 255.0f, 204.0f / 255.0f, 97.0f / 255.0f, 60.0f / 255.0f);
				break;
			case 4:
				if (dogam_weapone_lv >= 1 && dogam_weapone_lv <= 15)
				{
					dogam_weapone_grade_Text.text = "<color=#F266DBFF>유물 단검</color>";
				}
				else if (dogam_weapone_lv >= 16 && dogam_weapone_lv <= 30)
				{
					dogam_weapone_grade_Text.text = "<color=#F266DBFF>유물 대도</color>";
				}
				else if (dogam_weapone_lv >= 31 && dogam_weapone_lv <= 40)
				{
					dogam_weapone_grade_Text.text = "<color=#F266DBFF>유물 검</color>";
				}
				else
				{
					dogam_weapone_grade_Text.text = "<color=#F266DBFF>유물</color>";
				}
				dogam_weapone_name_Text.text = "<color=#F266DBFF>" + dogam_weapone_name_Text.text + "</color>";
				dogam_weapone_back_Img.color = new Color(242.0f / 255.0f, 102.0f / 255.0f, 219.0f / 255.0f, 60.0f / 255.0f);
				break;
			case 5:
				if (dogam_weapone_lv >= 1 && dogam_weapone_lv <= 15)
				{
					dogam_weapone_grade_Text.text = "<color=#F2A666FF>전설 단검</color>";
				}
				else if (dogam_weapone_lv >= 16 && dogam_weapone_lv <= 30)
				{
					dogam_weapone_grade_Text.text = "<color=#F2A666FF>전설 대도</color>";
				}
				else if (dogam_weapone_lv >= 31 && dogam_weapone_lv <= 40)
				{
					dogam_weapone_grade_Text.text = "<color=#F2A666FF>전설 검</color>";
				}
				else
				{
					dogam_weapone_grade_Text.text = "<color=#F2A666FF>전설</color>";
				}
				dogam_weapone_name_Text.text = "<color=#F2A666FF>" + dogam_weapone_name_Text.text + "</color>";
				dogam_weapone_back_Img.color = new Color(255.0f / 255.0f, 120.0f / 255.0f, 48.0f / 255.0f, 60.0f / 255.0f);
				break;
		}
		// Unlike the other two screens, the maximum durability shown here is the raw
		// dogam_weapone_nagu_max field, not a *_Result value.
		dogam_weapone_nagu_Text.text = "<color=#D3C694FF>내구도:</color>" + dogam_weapone_nagu + "/" + dogam_weapone_nagu_max;
		dogam_weapone_att_result_Text.text = ((dogam_weapone_att_max_Result + dogam_weapone_att_min_Result) * 0.5f * dogam_weapone_att_spd_Result).ToString("#.0");
		dogam_weapone_att_Text.text = "" + (dogam_weapone_att_min_Result) + "~" + dogam_weapone_att_max_Result;
		dogam_weapone_att_spd_Text.text = "" + dogam_weapone_att_spd_Result.ToString("#.00");

		for (int i = 0; i < dogam_weapone_grade - 1; i++)
		{
			dogam_weapone_option_sel_Img[i].sprite = weapone_option_Img[dogam_weapone_option_lv[i] - 1];
			dogam_weapone_option_power_Text[i].text = Option_info_return(dogam_weapone_option_sel[i], dogam_weapone_option_power[i]);

			switch (dogam_weapone_option_lv[i])
			{
				case 1:
					dogam_weapone_option_power_Text[i].text = "<color=#FFFFFFFF>" + dogam_weapone_option_power_Text[i].text + "</color>";
					break;
				case 2:
					dogam_weapone_option_power_Text[i].text = "<color=#7266F2FF>" + dogam_weapone_option_power_Text[i].text + "</color>";
					break;
				case 3:
					dogam_weapone_option_power_Text[i].text = "<color=#62CC61FF>" + dogam_weapone_option_power_Text[i].text + "</color>";
					break;
				case 4:
					dogam_weapone_option_power_Text[i].text = "<color=#F266DBFF>" + dogam_weapone_option_power_Text[i].text + "</color>";
					break;
				case 5:
					dogam_weapone_option_power_Text[i].text = "<color=#FF7830FF>" + dogam_weapone_option_power_Text[i].text + "</color>";
					break;
			}
		}

		// dogam_boksa_check is indexed by weapon level, so it needs an entry for every level that
		// can be shown. The copy button is clickable only while that level's flag is false.
		if (dogam_boksa_check[dogam_weapone_lv] == false)
		{
			dogam_weapone_boksa_Button.interactable = true;
		}
		else
		{
			dogam_weapone_boksa_Button.interactable = false;
		}
        // This reset runs after the option texts above were built, so they still show the entry's
        // options. The sel, power and lv arrays end up zeroed, and any later reader sees 0 until
        // they are filled again. dogam_weapone_option_sel_Obj must be at least as long as
        // dogam_weapone_option_sel.
        for (int i = 0; i < dogam_weapone_option_sel.Length; i++)
        {
			dogam_weapone_option_sel_Obj[i].SetActive(false);
			dogam_weapone_option_sel[i] = 0;
			dogam_weapone_option_power[i] = 0;
			dogam_weapone_option_lv[i] = 0;
        }
		// After hiding every row, re-shows only the g - 1 rows that the current grade uses.
		for (int i = 0; i < dogam_weapone_grade - 1; i++)
		{
			dogam_weapone_option_sel_Obj[i].SetActive(true);
		}


		// Unlike the other screens, all three socket rows are hidden first. A previously viewed
		// entry's jewels therefore cannot stay visible when the new entry's socket is empty (-1).
		for (int i = 0; i < 3; i++)
		{
			dogam_weapone_socket_sel_Obj[i].SetActive(false);
		}
		for (int i = 0; i < 3; i++)
		{
			if (dogam_weapone_socket[i] != -1)
			{
				dogam_weapone_socket_sel_Obj[i].SetActive(true);
				dogam_weapone_socket_power_sel_Text[i].text = "" + Option_info_return_jewerly(dogam_weapone_socket_power_sel[i], dogam_weapone_socket_lv[i]);
				dogam_weapone_socket_Img[i].sprite = jewerly_option_Img[dogam_weapone_socket[i]];
			}
		}

		// The collection price is two per level, the same rule as the equipped weapon's price. For
		// example, lv 15 shows 30.
		dogam_weapone_price = dogam_weapone_lv * 2;
		dogam_weapone_price_Text.text = "" + dogam_weapone_price.ToString("#,##0");
		OnGUI_Player_info();
    }
    #endregion
}
