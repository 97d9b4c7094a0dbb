/*
 * Button handlers for the weapon, jewel, collection and battle screens. Weapon data moves in one
 * direction: the working weapone_ fields go to the equip_weapone_ fields through OnClicked_Equip.
 * The equipped weapon can be stored as a '/'-joined string in dogam_info and later parsed back
 * into the equipped fields. Jewels move between the item_ inventory arrays and the three
 * equip_weapone_socket slots. Most handlers check a currency, change the shared player and weapon
 * fields, then redraw through OnGUI_ methods and persist through the matching *_Save_Func calls.
 * The battle entries start a coroutine that OnClicked_battle_off ends with StopAllCoroutines.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public partial class J_GameManager : MonoBehaviour, IStoreListener {

/// <summary>
/// Brings back the upgrade screen after a failed upgrade. It clears weapone_broken and swaps the
/// fail objects for the normal upgrade objects, then redraws and saves the working weapon.
/// </summary>
public void OnClicked_Retire_free(){
  weapone_broken = false;
  weapone_up_go_Obj.SetActive(true);
  weapone_up_fail_Obj.SetActive(false);
  weapone_up_go_button_Obj.SetActive(true);
  weapone_up_fail_button_Obj.SetActive(false);
  weapone_up_fail_blinder_Obj.SetActive(false);
  On_Sound_Effect(1);
  OnGUI_weapone_upgrade();
  Upgrade_weapone_Save_Func();
}

/// <summary>
/// Adds weapone_price to gold before weapone_reset runs, because the reset would discard the price.
/// Both the weapon state and the player state are then saved.
/// </summary>
public void OnClicked_Sell(){
  player_gold += weapone_price;
  player_item_get_Anim[0].Play(0);
  On_Sound_Effect(2);
  weapone_reset();
  Upgrade_weapone_Save_Func();
  Player_Save_Func();
}

/// <summary>
/// Moves the working weapon into the equipped slot, which replaces whatever was equipped before.
/// All values are copied before weapone_reset, since that reset would clear the source fields.
/// </summary>
public void OnClicked_Equip(){
  // Clears the old equipped weapon first, so option slots above the new grade keep no leftover
  // values, because only grade-1 slots are copied below.
  equip_weapone_reset();
  equip_weapone_lv = weapone_lv;
  equip_weapone_grade = weapone_grade;
  equip_weapone_nagu_max = weapone_nagu_max;
  equip_weapone_nagu = weapone_nagu;
  equip_weapone_att_result = weapone_att_result;
  equip_weapone_att_max = weapone_att_max;
  equip_weapone_att_min = weapone_att_min;
  equip_weapone_att_spd = weapone_att_spd;
  // A weapon of grade g carries g-1 options. For example, grade 3 copies option slots 0 and 1.
  for(int i = 0; i < equip_weapone_grade-1; i++){
    equip_weapone_option_sel[i] = weapone_option_sel[i];
    equip_weapone_option_power[i] = weapone_option_power[i];
    equip_weapone_option_lv[i] = weapone_option_lv[i];
  }
  // All three sockets are copied whatever their state, including -1 for a slot that is not opened
  // and 0 for an empty slot.
  for(int i = 0; i < 3; i++){
    equip_weapone_socket[i] = weapone_socket[i];
    equip_weapone_socket_power_sel[i] = weapone_socket_power_sel[i];
    equip_weapone_socket_lv[i] = weapone_socket_lv[i];
  }
  On_Sound_Effect(1);
  weapone_reset();
  Upgrade_weapone_Save_Func();
  OnPopup_Guide("무기를 장착하였습니다.\n무기관리창에서 무기를 확인해주세요.");
  OnGUI_equip_weapone();
  Equip_weapone_Save_Func();
}

/// <summary>
/// Raises the equipped grade by one, up to 5, and adds one random option for the new grade. Nothing
/// happens at grade 5 or above, and there is no popup.
/// </summary>
public void OnClicked_Upgrade_grade(){
  if(equip_weapone_grade < 5){
    if(player_jaryo >= equip_weapone_up_price){
      player_jaryo -= equip_weapone_up_price;
      On_Sound_Effect(1);
      player_item_get_Anim[2].Play(0);
      // The grade is incremented before indexing, so grade-2 is the newly gained slot. For
      // example, 1→2 fills slot 0 and 4→5 fills slot 3, which is the last of the four option
      // slots.
      equip_weapone_grade += 1;

      equip_weapone_option_sel_Obj[equip_weapone_grade-2].SetActive(true);
      // Unity's integer Random.Range excludes its maximum, so the option id falls in 1..17 and the
      // option level in 1..5.
      equip_weapone_option_sel[equip_weapone_grade-2] = Random.Range(1,18);
      equip_weapone_option_lv[equip_weapone_grade-2] = Random.Range(1,6);
      // The option power is derived from the rolled id, the rolled level and the weapon level, so
      // it must be computed after both rolls.
      equip_weapone_option_power[equip_weapone_grade-2] = Option_power_cul(equip_weapone_option_sel[equip_weapone_grade-2],equip_weapone_option_lv[equip_weapone_grade-2],equip_weapone_lv);
      OnGUI_equip_weapone();
      Equip_weapone_Save_Func();
      Player_Save_Func();
    }else{
      Debug.Log("등급강화 실패, 재료 부족");
      OnPopup_Guide("강화 재료가 부족합니다.");
      OnPlay_Fail_sound();
    }
  }
}

/// <summary>
/// Rerolls every existing option of the equipped weapon. It needs at least one option, meaning
/// grade above 1, and costs equip_weapone_price in player_REoption.
/// </summary>
public void OnClicked_Option_Reset(){
  if(equip_weapone_grade > 1){
    if(player_REoption >= equip_weapone_price){
      player_REoption -= equip_weapone_price;
      player_item_get_Anim[4].Play(0);
      On_Sound_Effect(1);

      // Uses the same roll ranges as the grade upgrade, over all grade-1 slots. For example, grade
      // 5 rerolls slots 0..3.
      for(int i = 0; i < equip_weapone_grade-1; i++){
        equip_weapone_option_sel_Obj[i].SetActive(true);
        equip_weapone_option_sel[i] = Random.Range(1,18);
        equip_weapone_option_lv[i] = Random.Range(1,6);
        equip_weapone_option_power[i] = Option_power_cul(equip_weapone_option_sel[i],equip_weapone_option_lv[i],equip_weapone_lv);
      }
      OnGUI_equip_weapone();
      Equip_weapone_Save_Func();
      Player_Save_Func();
      }else{
      Debug.Log("옵션 재부여 실패, 옵션 재부여권 부족");
      OnPopup_Guide("옵션 재부여권이 부족합니다.");
      OnPlay_Fail_sound();
    }
  }else{
    Debug.Log("옵션 재부여 실패, 옵션 없음");
    OnPopup_Guide("변경할 옵션이 없습니다.");
    OnPlay_Fail_sound();
  }
}

/// <summary>
/// Fills the dogam_ display fields from one stored entry, for viewing only. Neither the equipped
/// weapon nor any currency is touched.
/// </summary>
public void OnClicked_Dogam_check(int num){
  dogam_sel = num;
  // Entries have the layout written by OnClicked_Dogam_in: 29 fields in a fixed order. An entry
  // with fewer parts makes the indexing below throw.
  string[] S_dogam_check = dogam_info[dogam_sel].Split('/');

  dogam_weapone_lv = int.Parse(S_dogam_check[0]);
  dogam_weapone_grade = int.Parse(S_dogam_check[1]);
  dogam_weapone_nagu = int.Parse(S_dogam_check[2]);
  dogam_weapone_nagu_max = int.Parse(S_dogam_check[3]);
  dogam_weapone_att_result = float.Parse(S_dogam_check[4]);
  dogam_weapone_att_min = int.Parse(S_dogam_check[5]);
  dogam_weapone_att_max = int.Parse(S_dogam_check[6]);
  dogam_weapone_att_spd = float.Parse(S_dogam_check[7]);
  dogam_weapone_option_lv[0] = int.Parse(S_dogam_check[8]);
  dogam_weapone_option_lv[1] = int.Parse(S_dogam_check[9]);
  dogam_weapone_option_lv[2] = int.Parse(S_dogam_check[10]);
  dogam_weapone_option_lv[3] = int.Parse(S_dogam_check[11]);
  dogam_weapone_option_power[0] = float.Parse(S_dogam_check[12]);
  dogam_weapone_option_power[1] = float.Parse(S_dogam_check[13]);
  dogam_weapone_option_power[2] = float.Parse(S_dogam_check[14]);
  dogam_weapone_option_power[3] = float.Parse(S_dogam_check[15]);
  dogam_weapone_option_sel[0] = int.Parse(S_dogam_check[16]);
  dogam_weapone_option_sel[1] = int.Parse(S_dogam_check[17]);
  dogam_weapone_option_sel[2] = int.Parse(S_dogam_check[18]);
  dogam_weapone_option_sel[3] = int.Parse(S_dogam_check[19]);
  dogam_weapone_socket[0] = int.Parse(S_dogam_check[20]);
  dogam_weapone_socket[1] = int.Parse(S_dogam_check[21]);
  dogam_weapone_socket[2] = int.Parse(S_dogam_check[22]);
  dogam_weapone_socket_lv[0] = int.Parse(S_dogam_check[23]);
  dogam_weapone_socket_lv[1] = int.Parse(S_dogam_check[24]);
  dogam_weapone_socket_lv[2] = int.Parse(S_dogam_check[25]);
  dogam_weapone_socket_power_sel[0] = int.Parse(S_dogam_check[26]);
  dogam_weapone_socket_power_sel[1] = int.Parse(S_dogam_check[27]);
  dogam_weapone_socket_power_sel[2] = int.Parse(S_dogam_check[28]);
  OnGUI_dogam_weapone();
}

public void OnClicked_Dogam_in(){
  // The field order is level, grade, durability, max durability, attack result/min/max/speed, 4
  // option levels, 4 option powers, 4 option ids, 3 sockets, 3 socket levels, 3 socket power ids.
  // The three parsers depend on this exact order. The trailing '/' adds an empty 30th part, which
  // is ignored.
  dogam_info[equip_weapone_lv] = equip_weapone_lv +"/"+ equip_weapone_grade+"/"+equip_weapone_nagu+"/"+equip_weapone_nagu_max
  +"/"+equip_weapone_att_result+"/"+equip_weapone_att_min+"/"+equip_weapone_att_max+"/"+equip_weapone_att_spd
  +"/"+equip_weapone_option_lv[0]+"/"+equip_weapone_option_lv[1]+"/"+equip_weapone_option_lv[2]+"/"+equip_weapone_option_lv[3]
  +"/"+equip_weapone_option_power[0]+"/"+equip_weapone_option_power[1]+"/"+equip_weapone_option_power[2]+"/"+equip_weapone_option_power[3]
  +"/"+equip_weapone_option_sel[0]+"/"+equip_weapone_option_sel[1]+"/"+equip_weapone_option_sel[2]+"/"+equip_weapone_option_sel[3]
  +"/"+equip_weapone_socket[0]+"/"+equip_weapone_socket[1]+"/"+equip_weapone_socket[2]
  +"/"+equip_weapone_socket_lv[0]+"/"+equip_weapone_socket_lv[1]+"/"+equip_weapone_socket_lv[2]
  +"/"+equip_weapone_socket_power_sel[0]+"/"+equip_weapone_socket_power_sel[1]+"/"+equip_weapone_socket_power_sel[2]+"/";

  // The entry is keyed by weapon level, so storing a second weapon of the same level overwrites
  // the first. Clearing this flag makes a free copy available again for the new entry.
  dogam_boksa_check[equip_weapone_lv] = false;
  On_Sound_Effect(1);
  // dogam_on is indexed by level-1, while dogam_info and dogam_boksa_check are indexed by level
  // itself.
  dogam_on[equip_weapone_lv-1] = true;
  // The stored weapon leaves the equipped slot.
  equip_weapone_reset();
  Dogam_weapone_Save_Func();
  Equip_weapone_Save_Func();
}

/// <summary>
/// Paid copy of the selected entry into the equipped slot. Field 0, the weapon level, sets the
/// price.
/// </summary>
public void OnClicked_Dogam_out(){
  string[] S_check = dogam_info[dogam_sel].Split('/');

  // The cost is twice the level in player_cash. For example, a level 12 entry needs 24 and leaves
  // 6 of 30.
  if(player_cash >= int.Parse(S_check[0])*2){
    player_cash -= int.Parse(S_check[0])*2;
    player_item_get_Anim[1].Play(0);
    // The reset runs before parsing, so a copied weapon fully replaces the current one.
    equip_weapone_reset();
    equip_weapone_lv = int.Parse(S_check[0]);
    equip_weapone_grade = int.Parse(S_check[1]);
    equip_weapone_nagu = int.Parse(S_check[2]);
    equip_weapone_nagu_max = int.Parse(S_check[3]);
    equip_weapone_att_result = float.Parse(S_check[4]);
    equip_weapone_att_min = int.Parse(S_check[5]);
    equip_weapone_att_max = int.Parse(S_check[6]);
    equip_weapone_att_spd = float.Parse(S_check[7]);
    equip_weapone_option_lv[0] = int.Parse(S_check[8]);
    equip_weapone_option_lv[1] = int.Parse(S_check[9]);
    equip_weapone_option_lv[2] = int.Parse(S_check[10]);
    equip_weapone_option_lv[3] = int.Parse(S_check[11]);
    equip_weapone_option_power[0] = float.Parse(S_check[12]);
    equip_weapone_option_power[1] = float.Parse(S_check[13]);
    equip_weapone_option_power[2] = float.Parse(S_check[14]);
    equip_weapone_option_power[3] = float.Parse(S_check[15]);
    equip_weapone_option_sel[0] = int.Parse(S_check[16]);
    equip_weapone_option_sel[1] = int.Parse(S_check[17]);
    equip_weapone_option_sel[2] = int.Parse(S_check[18]);
    equip_weapone_option_sel[3] = int.Parse(S_check[19]);
    equip_weapone_socket[0] = int.Parse(S_check[20]);
    equip_weapone_socket[1] = int.Parse(S_check[21]);
    equip_weapone_socket[2] = int.Parse(S_check[22]);
    equip_weapone_socket_lv[0] = int.Parse(S_check[23]);
    equip_weapone_socket_lv[1] =  int.Parse(S_check[24]);
    equip_weapone_socket_lv[2] = int.Parse(S_check[25]);
    equip_weapone_socket_power_sel[0] = int.Parse(S_check[26]);
    equip_weapone_socket_power_sel[1] = int.Parse(S_check[27]);
    equip_weapone_socket_power_sel[2] = int.Parse(S_check[28]);
    OnGUI_equip_weapone();
    // Copying always equips a weapon, so the no-weapon cover is hidden and the upgrade button is
    // shown.
    equip_weapone_NOweapone_blinder.SetActive(false);
    equip_weapone_up_button_Obj.SetActive(true);
    equip_weapone_equip_Text.text = "착용 중";
    OnPopup_Guide("도감 무기 복사 완료");
    On_Sound_Effect(1);
    Equip_weapone_Save_Func();
    Player_Save_Func();
  }else{
    Debug.Log("도감 복사 실패, 자수정 부족");
    OnPopup_Guide("자수정이 부족합니다.");
    OnPlay_Fail_sound();
  }
}

/// <summary>
/// Free copy, allowed once per stored entry. When the flag is already set, the click does nothing
/// and shows no message.
/// </summary>
public void OnClicked_Dogam_out_free(){
  string[] S_check = dogam_info[dogam_sel].Split('/');
  if(dogam_boksa_check[int.Parse(S_check[0])] == false){
    equip_weapone_reset();
    equip_weapone_lv = int.Parse(S_check[0]);
    equip_weapone_grade = int.Parse(S_check[1]);
    equip_weapone_nagu = int.Parse(S_check[2]);
    equip_weapone_nagu_max = int.Parse(S_check[3]);
    equip_weapone_att_result = float.Parse(S_check[4]);
    equip_weapone_att_min = int.Parse(S_check[5]);
    equip_weapone_att_max = int.Parse(S_check[6]);
    equip_weapone_att_spd = float.Parse(S_check[7]);
    equip_weapone_option_lv[0] = int.Parse(S_check[8]);
    equip_weapone_option_lv[1] = int.Parse(S_check[9]);
    equip_weapone_option_lv[2] = int.Parse(S_check[10]);
    equip_weapone_option_lv[3] = int.Parse(S_check[11]);
    equip_weapone_option_power[0] = float.Parse(S_check[12]);
    equip_weapone_option_power[1] = float.Parse(S_check[13]);
    equip_weapone_option_power[2] = float.Parse(S_check[14]);
    equip_weapone_option_power[3] = float.Parse(S_check[15]);
    equip_weapone_option_sel[0] = int.Parse(S_check[16]);
    equip_weapone_option_sel[1] = int.Parse(S_check[17]);
    equip_weapone_option_sel[2] = int.Parse(S_check[18]);
    equip_weapone_option_sel[3] = int.Parse(S_check[19]);
    equip_weapone_socket[0] = int.Parse(S_check[20]);
    equip_weapone_socket[1] = int.Parse(S_check[21]);
    equip_weapone_socket[2] = int.Parse(S_check[22]);
    equip_weapone_socket_lv[0] = int.Parse(S_check[23]);
    equip_weapone_socket_lv[1] =  int.Parse(S_check[24]);
    equip_weapone_socket_lv[2] = int.Parse(S_check[25]);
    equip_weapone_socket_power_sel[0] = int.Parse(S_check[26]);
    equip_weapone_socket_power_sel[1] = int.Parse(S_check[27]);
    equip_weapone_socket_power_sel[2] = int.Parse(S_check[28]);
    // Setting the flag blocks further free copies until OnClicked_Dogam_in stores a weapon at this
    // level again and clears it.
    dogam_boksa_check[int.Parse(S_check[0])] = true;
    OnGUI_equip_weapone();
    equip_weapone_NOweapone_blinder.SetActive(false);
    equip_weapone_up_button_Obj.SetActive(true);
    equip_weapone_equip_Text.text = "착용 중";
    OnPopup_Guide("도감 무기 복사 완료");
    On_Sound_Effect(1);
    Dogam_weapone_Save_Func();
    Equip_weapone_Save_Func();
  }
}

/// <summary>
/// Resets the jewel screen to show no selection. It hides borders, socket highlights, control
/// panels and the three socket equip buttons, and sets item_socket_select to 0.
/// </summary>
public void OnClicked_item(){
  item_socket_select = 0;
  for(int i = 0; i < item_item_border_Obj.Length; i++){
    item_item_border_Obj[i].SetActive(false);
  }
  for(int i = 0; i < item_socket_sel_Img.Length; i++){
    item_socket_sel_Img[i].gameObject.SetActive(false);
  }
  for(int i = 0; i < item_control_Obj.Length; i++){
    item_control_Obj[i].SetActive(false);
  }
  for(int i = 0; i < item_jayo_Obj.Length; i++){
    item_jayo_Obj[i].SetActive(false);
  }
  for(int i = 0; i < 3; i++){
    item_equip_button_Obj[i].gameObject.SetActive(false);
  }
}

/// <summary>
/// Selects inventory jewel num. The same reset runs first so only one border stays lit, then the
/// jewel's sprite, name, info and level are shown.
/// </summary>
public void OnClicked_item(int num){
  item_socket_select = 0;
  for(int i = 0; i < item_item_border_Obj.Length; i++){
    item_item_border_Obj[i].SetActive(false);
  }
  for(int i = 0; i < item_socket_sel_Img.Length; i++){
    item_socket_sel_Img[i].gameObject.SetActive(false);
  }
  for(int i = 0; i < item_control_Obj.Length; i++){
    item_control_Obj[i].SetActive(false);
  }
  for(int i = 0; i < item_jayo_Obj.Length; i++){
    item_jayo_Obj[i].SetActive(false);
  }
  for(int i = 0; i < 3; i++){
    item_equip_button_Obj[i].gameObject.SetActive(false);
  }
  item_item_border_Obj[num].SetActive(true);
  // An id of 0 marks an empty inventory slot, which is drawn with sprite 0.
  if(item_sel[num] != 0){
    item_sel_Img.sprite = jewerly_option_Img[item_sel[num]];
  }else{
    item_sel_Img.sprite = jewerly_option_Img[0];
  }

  item_sel_name_Text.text = Option_name_return_jewerly(item_sel[num],item_option_sel[num]);
  item_sel_info_Text.text = Option_info_return_jewerly(item_option_sel[num],item_option_lv[num]);
  item_sel_lv_grade_Text.text = "등급:"+item_option_lv[num];
  // Later handlers such as equip, upgrade and decompose act on this remembered index.
  item_select = num;
  OnGUI_jewerly_item_update();
}

/// <summary>
/// Shows the three socket targets. Only sockets with value 0, meaning opened and empty, become
/// clickable, so a jewel cannot be placed into an occupied or unopened slot.
/// </summary>
public void OnClicked_item_equip_button(){
  for(int i = 0; i < 3; i++){
    item_equip_button_Obj[i].interactable = false;
    item_equip_button_Obj[i].gameObject.SetActive(true);
  }
  for(int i = 0; i < 3; i++){
    if(equip_weapone_socket[i] == 0){
      item_equip_button_Obj[i].interactable = true;
    }
  }
  On_Sound_Effect(1);
}

/// <summary>
/// Opens the first unopened socket, marked -1, by changing it to 0. It costs weapon level × 5 in
/// player_cash, so level 8 costs 40.
/// </summary>
public void OnClicked_item_socket_insert(){
  // The chain opens sockets in order 0, 1, 2. When none is -1, nothing is charged and only the
  // refresh below runs.
  if(equip_weapone_socket[0] == -1){
    if(player_cash >= equip_weapone_lv*5){
      player_cash -= equip_weapone_lv*5;
      player_item_get_Anim[1].Play(0);
      equip_weapone_socket[0] = 0;
      On_Sound_Effect(1);
    }else{
      Debug.Log("소켓 추가 실패, 자수정 부족");
      OnPopup_Guide("자수정이 부족합니다.");
      OnPlay_Fail_sound();
    }
  }else if(equip_weapone_socket[1] == -1){
    if(player_cash >= equip_weapone_lv*5){
      player_cash -= equip_weapone_lv*5;
      player_item_get_Anim[1].Play(0);
      equip_weapone_socket[1] = 0;
      On_Sound_Effect(1);
    }else{
      Debug.Log("소켓 추가 실패, 자수정 부족");
      OnPopup_Guide("자수정이 부족합니다.");
      OnPlay_Fail_sound();
    }
  }else if(equip_weapone_socket[2] == -1){
    if(player_cash >= equip_weapone_lv*5){
      player_cash -= equip_weapone_lv*5;
      player_item_get_Anim[1].Play(0);
      equip_weapone_socket[2] = 0;
      On_Sound_Effect(1);
    }else{
      Debug.Log("소켓 추가 실패, 자수정 부족");
      OnPopup_Guide("자수정이 부족합니다.");
      OnPlay_Fail_sound();
    }
  }
  // This refresh and both saves run whether a socket was opened, payment failed or no socket was
  // left.
  OnClicked_item();
  OnGUI_Jewerly_Update();
  OnGUI_Player_info();
  Player_Save_Func();
  Equip_weapone_Save_Func();
}

/// <summary>
/// Moves the selected inventory jewel into socket num, only when that socket is opened and empty.
/// </summary>
public void OnClicked_item_socket_in(int num){
  if(equip_weapone_socket[num] == 0){
    equip_weapone_socket[num] = item_sel[item_select];
    equip_weapone_socket_lv[num] = item_option_lv[item_select];
    equip_weapone_socket_power_sel[num] = item_option_sel[item_select];
    // The inventory slot is zeroed after copying, so the jewel exists in one place only.
    item_sel[item_select] = 0;
    item_option_lv[item_select] = 0;
    item_option_sel[item_select] = 0;
    item_socket_Img[num].sprite = jewerly_option_Img[equip_weapone_socket[num]];
    item_select = 0;
    item_socket_select = 0;
    On_Sound_Effect(1);
    OnGUI_Jewerly_Update();
    Jewerly_Save_Func();
    Equip_weapone_Save_Func();
  }
}

/// <summary>
/// Selects socket num for the upgrade and removal actions and shows its jewel with the price texts.
/// </summary>
public void OnClicked_socket_select(int num){
  On_Sound_Effect(1);
  item_socket_select = num;
  item_socket_sel_Img[num].gameObject.SetActive(true);
  // Upgrading is disabled at level 50 or when the level has reached player_top_lv, whichever comes
  // first.
  if(equip_weapone_socket_lv[item_socket_select] >= 50 || equip_weapone_socket_lv[item_socket_select] >= player_top_lv){
    item_socket_upgrade_Button.interactable = false;
  }else{
    item_socket_upgrade_Button.interactable = true;
  }
  if(equip_weapone_socket[num] != 0){
    item_sel_Img.sprite = jewerly_option_Img[equip_weapone_socket[num]];
  }else{
    item_sel_Img.sprite = jewerly_option_Img[0];
  }

  item_sel_name_Text.text = Option_name_return_jewerly(equip_weapone_socket[num],equip_weapone_socket_power_sel[num]);
  item_sel_info_Text.text = Option_info_return_jewerly(equip_weapone_socket_power_sel[num],equip_weapone_socket_lv[num]);
  item_sel_lv_grade_Text.text = "등급:"+equip_weapone_socket_lv[num];
  if(equip_weapone_socket_lv[item_socket_select] >= 50){
    item_socket_up_price_Text.text = "최대 강화완료";
  }else{
    // The upgrade price is the current socket level squared. For example, level 7 costs 49, which
    // is the amount OnClicked_Jewerly_socket_Upgrade charges.
    item_socket_up_price_Text.text = (equip_weapone_socket_lv[item_socket_select]*equip_weapone_socket_lv[item_socket_select]).ToString("#,##0");
  }
  // The removal price is weapon level squared × 10000. For example, level 3 gives 90,000, the same
  // formula OnClicked_Jewerly_Remove charges.
  item_socket_out_price_Text.text = (equip_weapone_lv*equip_weapone_lv*10000).ToString("#,##0");
}


/// <summary>
/// Shows only the price of opening a socket, weapon level × 5. The purchase itself happens in
/// OnClicked_item_socket_insert.
/// </summary>
public void OnClicked_socket_plus_select(){
  On_Sound_Effect(1);
  item_socket_on_price_Text.text = (equip_weapone_lv*5).ToString("#,##0");
}

/// <summary>
/// Leaves any battle. It hides the maps, the player and the monsters, then restores the main music.
/// </summary>
public void OnClicked_battle_off(){
  battle_speed_back();
  Map_Obj[0].SetActive(false);
  Map_Obj[1].SetActive(false);
  player_Obj[0].SetActive(false);
  for(int i = 0; i < monster_Obj.Length; i++){
    monster_Obj[i].SetActive(false);
  }
  // Battle tracks on sources 1 and up are always stopped. Source 0 is restarted only when it is
  // not already playing and main_audio_On is set.
  if(main_audio_sourse_obj[0].isPlaying){
    for(int i = 1; i < main_audio_sourse_obj.Length; i++){
      main_audio_sourse_obj[i].Stop();
    }
  }else{
    for(int i = 1; i < main_audio_sourse_obj.Length; i++){
      main_audio_sourse_obj[i].Stop();
    }
    if(main_audio_On == true){
      main_audio_sourse_obj[0].Play();
    }
  }
  makescene_spine.Close();
  // gameover is set and all coroutines on this object are stopped, which ends the battle loop
  // started by the entry handlers.
  gameover = true;
  StopAllCoroutines();
}

////////////////////////고블린
public void OnClicked_Goblin(){
  // Every battle entry requires an equipped weapon, meaning level above 0, with durability left.
  if(equip_weapone_lv > 0 && equip_weapone_nagu != 0){
    // Goblin entry costs 1 ticket. The ticket is taken and saved before the battle starts.
    if(player_ticket > 0){
      battle_dungeon_lv = 0;
      battle_spd_potion_time = 0;
      battle_spd_potion_spd = 0;
      player_ticket -= 1;
      player_item_get_Anim[5].Play(0);
      OnGUI_Player_info();
      Player_Save_Func();
      Window_UI_Obj[0].SetActive(true);
      Window_UI_Obj[1].SetActive(false);
      Map_Obj[0].SetActive(true);
      player_Obj[0].SetActive(true);
      for(int i = 0; i < monster_Obj.Length; i++){
        monster_Obj[i].SetActive(false);
      }
      battle_speed_back();
      player_weapone_set();
      monster_Obj[0].SetActive(true);
      player_hit.SetActive(false);
      player_speed_up_Obj.SetActive(false);
      OnGUI_Potion();
      camera_shake.Set_Rotation();
      main_audio_sourse_obj[0].Pause();
      if(main_audio_On == true){
        main_audio_sourse_obj[1].Play();
      }
      // Each mode pairs a position_battle value with a music source: goblin uses 1 with source 1,
      // the lab uses 2 with source 2, and the warp hole uses 3 with source 3.
      position_battle = 1;
      player_Obj[0].transform.position = new Vector3(-1.7f,0,1.5f);
      TEST_3BATTLE_SPEED_AUTO();
      // Starts the goblin battle loop. OnClicked_battle_off stops it.
      StartCoroutine(OnBattleCtrl_Goblin());
    }else{
      Debug.Log("티켓 부족");
      OnPopup_Guide("입장권이 부족합니다.");
      OnPlay_Fail_sound();
    }
  }else{
    Debug.Log("무기 없거나 내구도 없음");
    OnPopup_Guide("무기관리가 필요합니다.");
    OnPlay_Fail_sound();
  }
}
///////////////////////////워프홀
public void OnClicked_WarpHole(int dungeon_lv){
  // Warp hole entry costs no ticket and passes the chosen dungeon_lv to the battle loop.
  if(equip_weapone_lv > 0 && equip_weapone_nagu != 0){
    battle_dungeon_lv = 0;
    battle_spd_potion_time = 0;
    battle_spd_potion_spd = 0;
    Window_UI_Obj[0].SetActive(true);
    Window_UI_Obj[1].SetActive(false);
    Map_Obj[1].SetActive(true);
    player_Obj[0].SetActive(true);
    for(int i = 0; i < monster_Obj.Length; i++){
      monster_Obj[i].SetActive(false);
    }
    battle_speed_back();
    player_weapone_set();
    main_audio_sourse_obj[0].Pause();
    if(main_audio_On == true){
      main_audio_sourse_obj[3].Play();
    }
    position_battle = 3;
    OnGUI_Potion();
    player_hit.SetActive(false);
    player_speed_up_Obj.SetActive(false);
    // battle_sel is false here and true for the lab, and it is the only field set here that tells
    // the two Map_Obj[1] modes apart before the coroutine starts.
    battle_sel = false;
    camera_shake.Set_Rotation();
    player_Obj[0].transform.position = new Vector3(-1.7f,0,1.5f);
    TEST_3BATTLE_SPEED_AUTO();
    StartCoroutine(OnBattleCtrl_Dungeon(dungeon_lv));
  }else{
    Debug.Log("무기 없거나 내구도 없음");
    OnPopup_Guide("무기관리가 필요합니다.");
    OnPlay_Fail_sound();
  }
}
///////////////////////신비의 실험실
public void OnClicked_BattleTop(){
  // Lab entry costs 3 tickets and always starts the dungeon loop at level 1.
  if(equip_weapone_lv > 0 && equip_weapone_nagu != 0){
    if(player_ticket >= 3){
      battle_dungeon_lv = 0;
      battle_spd_potion_time = 0;
      battle_spd_potion_spd = 0;
      player_ticket -= 3;
      player_item_get_Anim[5].Play(0);
      OnGUI_Player_info();
      Player_Save_Func();
      Window_UI_Obj[0].SetActive(true);
      Window_UI_Obj[1].SetActive(false);
      Map_Obj[1].SetActive(true);
      player_Obj[0].SetActive(true);
      for(int i = 0; i < monster_Obj.Length; i++){
        monster_Obj[i].SetActive(false);
      }
      battle_speed_back();
      player_weapone_set();
      player_hit.SetActive(false);
      player_speed_up_Obj.SetActive(false);
      OnGUI_Potion();
      // top_level restarts at 1 on every entry.
      top_level = 1;
      battle_sel = true;
      main_audio_sourse_obj[0].Pause();
      if(main_audio_On == true){
        main_audio_sourse_obj[2].Play();
      }
      position_battle = 2;
      camera_shake.Set_Rotation();
      player_Obj[0].transform.position = new Vector3(-1.7f,0,1.5f);
      TEST_3BATTLE_SPEED_AUTO();
      StartCoroutine(OnBattleCtrl_Dungeon(1));
    }else{
      Debug.Log("티켓 없음");
      OnPopup_Guide("입장권이 부족합니다.");
      OnPlay_Fail_sound();
    }
  }else{
    Debug.Log("무기 없거나 내구도 없음");
    OnPopup_Guide("무기 관리가 필요합니다.");
    OnPlay_Fail_sound();
  }
}

/// <summary>
/// Restores durability to equip_weapone_nagu_max_Result. Nothing happens when durability is already
/// at or above it.
/// </summary>
public void OnClicked_Repair(){
  int nagu_lack = equip_weapone_nagu_max_Result - equip_weapone_nagu;
  int gold = equip_weapone_lv*1000;
  // The price is missing durability × level × 1000. For example, max 100, current 70 and level 4
  // give 30 × 4000 = 120,000.
  int price = nagu_lack*gold;
  if(equip_weapone_nagu < equip_weapone_nagu_max_Result){
    if(player_gold >= price){
      On_Sound_Effect(1);
      equip_weapone_nagu = equip_weapone_nagu_max_Result;
      player_gold -= price;
      player_item_get_Anim[0].Play(0);
    }else{
      Debug.Log("무기수리 : 금액부족");
      OnPopup_Guide("골드가 부족합니다.");
      OnPlay_Fail_sound();
    }
    // The redraw and saves run even when gold was short.
    OnGUI_equip_weapone();
    Equip_weapone_Save_Func();
    Player_Save_Func();
  }
}

/// <summary>
/// Empties the socket chosen by OnClicked_socket_select, for weapon level² × 10000 gold. The jewel
/// is cleared and does not go back to the inventory.
/// </summary>
public void OnClicked_Jewerly_Remove(){
  int price = equip_weapone_lv*equip_weapone_lv*10000;
  if(player_gold >= price){
    player_gold -= price;
    player_item_get_Anim[0].Play(0);
    On_Sound_Effect(1);
    // All three socket fields return to 0, so the slot stays opened and empty rather than
    // unopened.
    equip_weapone_socket[item_socket_select] = 0;
    equip_weapone_socket_power_sel[item_socket_select] = 0;
    equip_weapone_socket_lv[item_socket_select] = 0;
    item_select = 0;
    item_socket_select = 0;
    OnClicked_item();
    OnGUI_Jewerly_Update();
    OnGUI_Player_info();
    Player_Save_Func();
    Equip_weapone_Save_Func();
  }else{
    Debug.Log("보석제거 : 금액부족");
    OnPopup_Guide("골드가 부족합니다.");
    OnPlay_Fail_sound();
  }
}

/// <summary>
/// Raises the selected socket's jewel level by one, below 50, for level² upgrade material. The
/// player_top_lv limit is enforced only through the button state set in OnClicked_socket_select.
/// </summary>
public void OnClicked_Jewerly_socket_Upgrade(){
  int price = equip_weapone_socket_lv[item_socket_select]*equip_weapone_socket_lv[item_socket_select];
  if(equip_weapone_socket_lv[item_socket_select] < 50){
    if(player_up_jaryo[0] >= price){
      player_up_jaryo[0] -= price;
      player_item_get_Anim[6].Play(0);
      On_Sound_Effect(1);
      equip_weapone_socket_lv[item_socket_select]++;
      // Reselecting the same socket redraws the new level and price and reevaluates whether the
      // button stays enabled.
      OnClicked_socket_select(item_socket_select);
      OnGUI_Player_info();
      Player_Save_Func();
      Equip_weapone_Save_Func();
    }else{
      Debug.Log("보석 등급업그레이드 : 재료부족");
      OnPopup_Guide("강화 재료가 부족합니다.");
      OnPlay_Fail_sound();
    }
  }
}

/// <summary>
/// Same level² pricing and cap of 50 as the socket upgrade, applied to the selected inventory
/// jewel. The screen is then refreshed in place.
/// </summary>
public void OnClicked_Jewerly_Upgrade(){
  int price = item_option_lv[item_select]*item_option_lv[item_select];
  if(item_option_lv[item_select] < 50){
    if(player_up_jaryo[0] >= price){
      player_up_jaryo[0] -= price;
      player_item_get_Anim[6].Play(0);
      On_Sound_Effect(1);
      item_option_lv[item_select]++;
      if(item_sel[item_select] != 0){
        item_sel_Img.sprite = jewerly_option_Img[item_sel[item_select]];
      }else{
        item_sel_Img.sprite = jewerly_option_Img[0];
      }

      item_sel_name_Text.text = Option_name_return_jewerly(item_sel[item_select],item_option_sel[item_select]);
      item_sel_info_Text.text = Option_info_return_jewerly(item_option_sel[item_select],item_option_lv[item_select]);
      item_sel_lv_grade_Text.text = "등급:"+item_option_lv[item_select];

      OnGUI_jewerly_item_update();
      OnGUI_Player_info();
      Player_Save_Func();
      Jewerly_Save_Func();
    }else{
      Debug.Log("보석 등급업그레이드 : 재료부족");
      OnPopup_Guide("강화 재료가 부족합니다.");
      OnPlay_Fail_sound();
    }
  }
}

/// <summary>
/// Decomposes the selected inventory jewel into upgrade material. An empty slot, id 0, does
/// nothing.
/// </summary>
public void OnClicked_Jewerly_decom(){
  if(item_sel[item_select] != 0){
    // The refund is the jewel level × 10, so a level 5 jewel returns 50.
    player_up_jaryo[0] += item_option_lv[item_select]*10;
    player_item_get_Anim[6].Play(0);
    On_Sound_Effect(1);
    item_sel[item_select] = 0;
    item_option_lv[item_select] = 0;
    item_option_sel[item_select] = 0;
    item_select = 0;
    OnGUI_Jewerly_Update();
    OnGUI_Player_info();
    Player_Save_Func();
    Jewerly_Save_Func();
  }
}

/// <summary>
/// Steps the warp hole map choice right, within 1..3, and shows only the chosen map.
/// </summary>
public void OnClicked_warfhole_map_sel_right(){
  if(warfhole_map_sel < 3){
    warfhole_map_sel++;
  }
  for(int i = 0; i < warfhole_sel_map_Obj.Length; i++){
    warfhole_sel_map_Obj[i].SetActive(false);
  }
  // The choice runs from 1 to 3, while the map objects are indexed 0 to 2.
  warfhole_sel_map_Obj[warfhole_map_sel-1].SetActive(true);
  if(warfhole_map_sel >= 3){
    warfhole_sel_Button[1].interactable = false;
  }else{
    warfhole_sel_Button[0].interactable = true;
    warfhole_sel_Button[1].interactable = true;
  }
}

/// <summary>
/// Steps the map choice left, down to 1, and updates the arrow buttons.
/// </summary>
public void OnClicked_warfhole_map_sel_left(){
  if(warfhole_map_sel > 1){
    warfhole_map_sel--;
  }
  for(int i = 0; i < warfhole_sel_map_Obj.Length; i++){
    warfhole_sel_map_Obj[i].SetActive(false);
  }
  warfhole_sel_map_Obj[warfhole_map_sel-1].SetActive(true);
  if(warfhole_map_sel <= 1){
    warfhole_sel_Button[0].interactable = false;
  }else{
    warfhole_sel_Button[1].interactable = true;
    warfhole_sel_Button[0].interactable = true;
  }
}

}
