/*
 * Keeps the live player, weapon and setting values of the game manager, copies them into
 * serializable record classes that LitJson writes to and reads from JSON files under
 * Application.persistentDataPath, and connects Unity IAP purchases to item grants. Saving builds
 * one record from the live fields, keeps it as the only list entry and writes the list. Loading
 * reads the file, takes element 0 and copies each key back into the fields, then refreshes the
 * screen. The name-entry handler saves the data sets once and starts the tutorial, which advances
 * one step per call through tutorial_num. Awake registers eight product ids with the store, and
 * ProcessPurchase validates each receipt and grants items by product id.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using LitJson;
using System.IO;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;
using UnityEngine.Analytics;

public partial class J_GameManager : MonoBehaviour, IStoreListener
{

    #region

    /// <summary>
    /// 데이터
    /// </summary>
    public List<Player> Player_data = new List<Player>();
    /// <summary>
    /// These lists hold record objects built from the live fields; Player_data is filled by
    /// Player_Save_Func, which clears it first so exactly one record is serialized.
    /// </summary>
    public List<Upgrade_Weapone> Upgrade_Weapone_data = new List<Upgrade_Weapone>();
    public List<Equip_Weapone> Equip_Weapone_data = new List<Equip_Weapone>();
    public List<Dogam_Weapone> Dogam_Weapone_data = new List<Dogam_Weapone>();
    public List<Jewerly> Jewerly_data = new List<Jewerly>();
    #endregion


    /// <summary>
    /// 캐릭터 정보
    /// </summary>
    public int player_warphole_lv = 1;
    /// <summary>
    /// Live character values that Player_Save_Func copies into a Player record and Player_parsing
    /// overwrites from Player.json; the initializers only hold until a load replaces them.
    /// </summary>
    public int player_top_lv = 1;
    public int player_exp_max = 100;
    public int player_exp = 1;
    public int player_gold = 1000000;
    public int player_cash = 10000;
    public int player_jaryo = 1000;
    public int player_bokgu = 1000;
    public int player_REoption = 1000;
    public int player_ticket = 1000;
    /// <summary>
    /// These arrays keep fixed lengths of five and three, because Player_parsing copies element by
    /// element up to these lengths and ignores any extra saved entries.
    /// </summary>
    public int[] player_up_jaryo = { 10000, 100, 100, 100, 100 };
    public int[] player_potion = { 0, 0, 0 };
    public int player_weight_max = 100;

    #region Upgrade_Weapone_data

    /// <summary>
    /// 강화중인 무기 정보
    /// </summary>
    public int weapone_nagu_max_Result = 30;
    /// <summary>
    /// Live values of the weapon being upgraded; once copied into Upgrade_Weapone, the float values
    /// here are stored as scaled strings or ints.
    /// </summary>
    public int weapone_att_max_Result = 371;
    public int weapone_att_min_Result = 121;
    public float weapone_att_spd_Result = 1.4f;
    public int weapone_lv = 1;
    public int weapone_lv_max = 40;
    public int weapone_grade = 1;
    public int weapone_nagu_max = 30;
    public int weapone_nagu = 30;
    public float weapone_att_result = 227.2f;
    public int weapone_att_max = 371;
    public int weapone_att_min = 121;
    public float weapone_att_spd = 1.4f;
    /// <summary>
    /// There are four option slots and three sockets; sockets start at -1 while every other slot
    /// array starts at zero.
    /// </summary>
    public int[] weapone_option_sel = { 0, 0, 0, 0 };
    public float[] weapone_option_power = { 0, 0, 0, 0 };
    public int[] weapone_option_lv = { 0, 0, 0, 0 };
    public int[] weapone_socket = { -1, -1, -1 };
    public int[] weapone_socket_power_sel = { 0, 0, 0 };
    public int[] weapone_socket_lv = { 0, 0, 0 };
    public float weapone_up_rate = 100;

    /// <summary>
    /// Serializable snapshot of the weapon being upgraded. Speeds are stored as strings of the
    /// value times 1000, the attack result as a string of the value times 100, and option powers as
    /// ints times 1000, so fractional parts survive as whole digits.
    /// </summary>
    public class Upgrade_Weapone
    {
        public int weapone_nagu_max_Result;
        public int weapone_att_max_Result;
        public int weapone_att_min_Result;
        public string weapone_att_spd_Result;

        public int weapone_lv;
        public int weapone_lv_max;
        public int weapone_grade;

        public int weapone_nagu_max;
        public int weapone_nagu;

        public string weapone_att_result;
        public int weapone_att_max;
        public int weapone_att_min;
        public string weapone_att_spd;

        public int[] weapone_option_sel = { 0, 0, 0, 0 };
        /// <summary>
        /// This is int while the live field is float; the constructor fills it with truncated
        /// thousandths.
        /// </summary>
        public int[] weapone_option_power = { 0, 0, 0, 0 };
        public int[] weapone_option_lv = { 0, 0, 0, 0 };

        public int[] weapone_socket = { -1, -1, -1 };
        public int[] weapone_socket_power_sel = { 0, 0, 0 };
        public int[] weapone_socket_lv = { 0, 0, 0 };

        public bool weapone_broken;
        public Upgrade_Weapone(

            int weapone_nagu_max_Result_i,
            int weapone_att_max_Result_i,
            int weapone_att_min_Result_i,
            float weapone_att_spd_Result_i,

            int weapone_lv_i, int weapone_lv_max_i, int weapone_grade_i,

            int weapone_nagu_max_i, int weapone_nagu_i,

            float weapone_att_result_i,
            int weapone_att_max_i,
            int weapone_att_min_i,
            float weapone_att_spd_i,
            int[] weapone_option_sel_i,
            float[] weapone_option_power_i,
            int[] weapone_option_lv_i,
            int[] weapone_socket_i,
            int[] weapone_socket_power_sel_i,
            int[] weapone_socket_lv_i,
            bool weapone_broken_i
            )
        {
            weapone_nagu_max_Result = weapone_nagu_max_Result_i;
            weapone_att_max_Result = weapone_att_max_Result_i;
            weapone_att_min_Result = weapone_att_min_Result_i;
            // Example: a speed of 1.4 becomes 1400 and is stored as the string "1400".
            weapone_att_spd_Result = (weapone_att_spd_Result_i * 1000).ToString();

            weapone_lv = weapone_lv_i;
            weapone_lv_max = weapone_lv_max_i;
            weapone_grade = weapone_grade_i;

            weapone_nagu_max = weapone_nagu_max_i;
            weapone_nagu = weapone_nagu_i;

            // This is scaled by 100, not 1000, so 227.2 becomes 22720 and two decimal places are
            // kept.
            weapone_att_result = (weapone_att_result_i * 100).ToString();
            weapone_att_max = weapone_att_max_i;
            weapone_att_min = weapone_att_min_i;
            weapone_att_spd = (weapone_att_spd_i * 1000).ToString();

            // Arrays are assigned by reference, not copied, so the record shares them with the
            // caller's arrays until it is serialized.
            weapone_option_sel = weapone_option_sel_i;

            // The loop runs over the input length but writes into a four-slot array, so more than
            // four inputs throws an index exception, and fewer inputs leave the remaining slots at
            // zero. The cast truncates: 0.0256 times 1000 is 25.6, which is stored as 25.
            for (int i = 0; i < weapone_option_power_i.Length; i++)
            {
                weapone_option_power[i] = (int)(weapone_option_power_i[i] * 1000);
            }

            weapone_option_lv = weapone_option_lv_i;

            weapone_socket = weapone_socket_i;
            weapone_socket_power_sel = weapone_socket_power_sel_i;
            weapone_socket_lv = weapone_socket_lv_i;

            weapone_broken = weapone_broken_i;
        }
    }
    #endregion

    #region Equip_Weapone_data

    /// <summary>
    ///  착용중인 무기 정보
    /// </summary>
    public int equip_weapone_nagu_max_Result = 30;
    /// <summary>
    /// Same layout as the upgrade fields, but for the equipped weapon, and without a maximum level.
    /// </summary>
    public int equip_weapone_att_max_Result = 371;
    public int equip_weapone_att_min_Result = 121;
    public float equip_weapone_att_spd_Result = 1.4f;
    public int equip_weapone_lv = 1;
    public int equip_weapone_grade = 1;
    public int equip_weapone_nagu_max = 30;
    public int equip_weapone_nagu = 30;
    public float equip_weapone_att_result = 227.2f;
    public int equip_weapone_att_max = 371;
    public int equip_weapone_att_min = 121;
    public float equip_weapone_att_spd = 1.4f;



    public int[] equip_weapone_option_sel = { 0, 0, 0, 0 };
    public float[] equip_weapone_option_power = { 0, 0, 0, 0 };
    public int[] equip_weapone_option_lv = { 0, 0, 0, 0 };

    public int[] equip_weapone_socket = { -1, -1, -1 };
    public int[] equip_weapone_socket_power_sel = { 0, 0, 0 };
    public int[] equip_weapone_socket_lv = { 0, 0, 0 };
    public float equip_weapone_up_rate = 100;
    /// <summary>
    /// Mirrors Upgrade_Weapone with the same scaling of speed by 1000, attack result by 100 and
    /// option power by 1000, but has no maximum level and no broken flag.
    /// </summary>
    public class Equip_Weapone
    {
        public int equip_weapone_nagu_max_Result;
        public int equip_weapone_att_max_Result;
        public int equip_weapone_att_min_Result;
        public string equip_weapone_att_spd_Result;

        public int equip_weapone_lv;
        public int equip_weapone_grade;

        public int equip_weapone_nagu_max;
        public int equip_weapone_nagu;

        public string equip_weapone_att_result;
        public int equip_weapone_att_max;
        public int equip_weapone_att_min;
        public string equip_weapone_att_spd;

        public int[] equip_weapone_option_sel = { 0, 0, 0, 0 };
        public int[] equip_weapone_option_power = { 0, 0, 0, 0 };
        public int[] equip_weapone_option_lv = { 0, 0, 0, 0 };

        public int[] equip_weapone_socket = { -1, -1, -1 };
        public int[] equip_weapone_socket_power_sel = { 0, 0, 0 };
        public int[] equip_weapone_socket_lv = { 0, 0, 0 };

        public Equip_Weapone(
            int weapone_nagu_max_Result_i,
            int weapone_att_max_Result_i,
            int weapone_att_min_Result_i,
            float weapone_att_spd_Result_i,

            int weapone_lv_i, int weapone_grade_i,

            int weapone_nagu_max_i, int weapone_nagu_i,

            float weapone_att_result_i,
            int weapone_att_max_i,
            int weapone_att_min_i,
            float weapone_att_spd_i,
            int[] weapone_option_sel_i,
            float[] weapone_option_power_i,
            int[] weapone_option_lv_i,
            int[] weapone_socket_i,
            int[] weapone_socket_power_sel_i,
            int[] weapone_socket_lv_i
            )
        {
            equip_weapone_nagu_max_Result = weapone_nagu_max_Result_i;
            equip_weapone_att_max_Result = weapone_att_max_Result_i;
            equip_weapone_att_min_Result = weapone_att_min_Result_i;
            equip_weapone_att_spd_Result = (weapone_att_spd_Result_i * 1000).ToString();

            equip_weapone_lv = weapone_lv_i;
            equip_weapone_grade = weapone_grade_i;

            equip_weapone_nagu_max = weapone_nagu_max_i;
            equip_weapone_nagu = weapone_nagu_i;

            equip_weapone_att_result = (weapone_att_result_i * 100).ToString();
            equip_weapone_att_max = weapone_att_max_i;
            equip_weapone_att_min = weapone_att_min_i;
            equip_weapone_att_spd = (weapone_att_spd_i * 1000).ToString();

            equip_weapone_option_sel = weapone_option_sel_i;

            // Same truncating copy into four slots as in Upgrade_Weapone; inputs with more than
            // four entries throw.
            for (int i = 0; i < weapone_option_power_i.Length; i++)
            {
                equip_weapone_option_power[i] = (int)(weapone_option_power_i[i] * 1000);
            }

            equip_weapone_option_lv = weapone_option_lv_i;

            equip_weapone_socket = weapone_socket_i;
            equip_weapone_socket_power_sel = weapone_socket_power_sel_i;
            equip_weapone_socket_lv = weapone_socket_lv_i;
        }
    }
    #endregion

    #region Dogam_Weapone_data

    /// <summary>
    ///  도감 무기 정보
    /// </summary>
    public int dogam_weapone_nagu_max_Result = 30;
    /// <summary>
    /// Collection-screen weapon values, starting from the same defaults as the weapon being
    /// upgraded.
    /// </summary>
    public int dogam_weapone_att_max_Result = 371;
    public int dogam_weapone_att_min_Result = 121;
    public float dogam_weapone_att_spd_Result = 1.4f;
    public int dogam_weapone_lv = 1;
    public int dogam_weapone_grade = 1;
    public int dogam_weapone_nagu_max = 30;
    public int dogam_weapone_nagu = 30;
    public float dogam_weapone_att_result = 227.2f;
    public int dogam_weapone_att_max = 371;
    public int dogam_weapone_att_min = 121;
    public float dogam_weapone_att_spd = 1.4f;
    public int[] dogam_weapone_option_sel = { 0, 0, 0, 0 };
    public float[] dogam_weapone_option_power = { 0, 0, 0, 0 };
    public int[] dogam_weapone_option_lv = { 0, 0, 0, 0 };

    public int[] dogam_weapone_socket = { -1, -1, -1 };
    public int[] dogam_weapone_socket_power_sel = { 0, 0, 0 };
    public int[] dogam_weapone_socket_lv = { 0, 0, 0 };
    public float dogam_weapone_up_rate = 100;
    /// <summary>
    /// Holds three parallel arrays taken by reference; their lengths come from the caller and are
    /// not checked here.
    /// </summary>
    public class Dogam_Weapone
    {
        public string[] dogam_info;
        public bool[] dogam_on;
        public bool[] dogam_boksa_check;
        public Dogam_Weapone(
            string[] dogam_info_i,
            bool[] dogam_on_i,
            bool[] dogam_boksa_check_i)
        {
            dogam_info = dogam_info_i;
            dogam_on = dogam_on_i;
            dogam_boksa_check = dogam_boksa_check_i;
        }
    }
    #endregion

    #region Jewerly_data

    /// <summary>
    /// Keeps three int arrays by reference; their field names are the keys Jewerly_parsing reads
    /// from element 0 of Jewerly.json.
    /// </summary>
    public class Jewerly
    {
        public int[] item_sel;
        public int[] item_option_sel, item_option_lv;
        public Jewerly(
            int[] item_sel_i,
            int[] item_option_sel_i,
            int[] item_option_lv_i)
        {
            item_sel = item_sel_i;
            item_option_sel = item_option_sel_i;
            item_option_lv = item_option_lv_i;
        }
    }
    #endregion

    #region Player_data

    /// <summary>
    /// Mirrors the live character fields. LitJson serializes these public fields by name, and those
    /// names are the keys Player_parsing looks up. The constructor assigns every field, so these
    /// initializers are replaced whenever it runs.
    /// </summary>
    public class Player
    {
        public int player_warphole_lv = 1;
        public int player_top_lv = 1;
        public int player_lv;
        public string player_name;
        public int player_exp_max = 100;
        public int player_exp = 1;
        public int player_gold = 1000000;
        public int player_cash = 10000;
        public int player_jaryo = 1000;
        public int player_bokgu = 1000;
        public int player_REoption = 1000;
        public int player_ticket = 1000;
        public int[] player_up_jaryo = { 10000, 100, 100, 100, 100 };
        public int[] player_potion = { 0, 0, 0 };
        public int player_weight;
        public int player_weight_max = 100;
        public bool player_3battle_on;
        public bool player_add_remove_on;
        public bool player_tutorial_on;

        public Player(

            int player_warphole_lv_i,
            int player_top_lv_i,
            int player_lv_i,
            string player_name_i,
            int player_exp_max_i,
            int player_exp_i,
            int player_gold_i,
            int player_cash_i,
            int player_jaryo_i,
            int player_bokgu_i,
            int player_REoption_i,
            int player_ticket_i,
            int[] player_up_jaryo_i,
            int[] player_potion_i,
            int player_weight_i,
            int player_weight_max_i,
            bool player_3battle_on_i,
            bool player_add_remove_on_i,
            bool player_tutorial_on_i)
        {
            player_warphole_lv = player_warphole_lv_i;
            player_top_lv = player_top_lv_i;
            player_lv = player_lv_i;
            player_name = player_name_i;
            player_exp_max = player_exp_max_i;
            player_exp = player_exp_i;
            player_gold = player_gold_i;
            player_cash = player_cash_i;
            player_jaryo = player_jaryo_i;
            player_bokgu = player_bokgu_i;
            player_REoption = player_REoption_i;
            player_ticket = player_ticket_i;
            player_up_jaryo = player_up_jaryo_i;
            player_potion = player_potion_i;
            player_weight = player_weight_i;
            player_weight_max = player_weight_max_i;
            player_3battle_on = player_3battle_on_i;
            player_add_remove_on = player_add_remove_on_i;
            player_tutorial_on = player_tutorial_on_i;
        }

    }


    private float battle_spd_potion_spd = 0.5f;

    #endregion


    #region

    /// <summary>
    /// 전투력 정보
    /// </summary>
    public int player_hp_max_Result = 1000;
    /// <summary>
    /// None of these hit-point, mana or critical values are part of the Player record, so
    /// Player_Save_Func does not write them.
    /// </summary>
    public int player_hp_max = 1000;
    public int player_hp = 1000;
    public int player_mp_max_Result = 1000;
    public int player_mp_max = 100;
    public int player_mp = 100;

    public int player_cri = 10;
    public int monster_cri = 10;


    /// <summary>
    /// 터전 정보
    /// </summary>
    public int warfhole_map_sel = 1; //초원, 사막, 설원
    /// <summary>
    /// 광고 정보
    /// </summary>
    public int add_reward_battle_count = 10; //몇번 싸워야 광고 보상받을 수 있습니다.

    /// <summary>
    /// The audio flags are not in the Player record either; OnSound_Ctrl and On_Sound_Effect read
    /// them directly.
    /// </summary>
    public bool main_audio_On = true;   //메인 사운드
    public bool effect_audio_On = true; //이펙트 사운드

    #endregion


    /// <summary>
    /// Reading and parsing happen before the first yield, so the whole load runs inside the
    /// StartCoroutine call. A missing file throws from File.ReadAllText, and the parse never runs.
    /// </summary>
    private IEnumerator Jewerly_Load_Co()
    {
        JsonData JewerlyData = JsonMapper.ToObject(File.ReadAllText(Application.persistentDataPath + "Jewerly.json"));
        Jewerly_parsing(JewerlyData);
        Debug.Log("보석 데이터 불러오기 완료");
        yield return null;
    }
    /// <summary>
    /// Copies element 0 of the JSON array into the existing item arrays one index at a time. How
    /// many entries are read comes from each field's current length, not from the file, so the file
    /// must hold at least that many.
    /// </summary>
    public void Jewerly_parsing(JsonData JewerlyData) //보석 파싱
    {
        for (int i = 0; i < item_sel.Length; i++) //보석 이미지
        {
            item_sel[i] = ((int)JewerlyData[0]["item_sel"][i]);
        }
        for (int i = 0; i < item_option_sel.Length; i++) //보석 옵션
        {
            item_option_sel[i] = ((int)JewerlyData[0]["item_option_sel"][i]);
        }

        for (int i = 0; i < item_option_lv.Length; i++) //보석 레벨
        {
            item_option_lv[i] = ((int)JewerlyData[0]["item_option_lv"][i]);
        }
        // The screen refresh runs only after all three arrays are filled.
        OnGUI_Jewerly_Update(); //보석 화면 업데이트
    }


    /// <summary>
    /// Builds one Player from the live fields, replaces the list contents with it and writes the
    /// list as a one-element JSON array such as [{"player_lv":1,...}], overwriting Player.json each
    /// time.
    /// </summary>
    public void Player_Save_Func() //캐릭터 데이터 저장
    {
        // Clearing first keeps exactly one record, the element 0 that Player_parsing later reads
        // back.
        Player_data.Clear();
        // The up_jaryo and potion arrays go in by reference, but ToJson runs before this method
        // returns, so the file receives their values as they are at this moment.
        Player_data.Add(new Player(

            player_warphole_lv,
            player_top_lv,
            player_lv,
            player_name,
            player_exp_max,
            player_exp,
            player_gold,
            player_cash,
            player_jaryo,
            player_bokgu,
            player_REoption,
            player_ticket,
            player_up_jaryo,
            player_potion,
            player_weight,
            player_weight_max,
            player_3battle_on,
            player_add_remove_on,
            player_tutorial_on));

        Debug.Log("캐릭터 데이터 저장 완료");
        //클래스 리스트를 제이슨으로 변경
        JsonData saveJsonData = JsonMapper.ToJson(Player_data);
        // The file name is appended straight to persistentDataPath; the load code builds the path
        // with the same expression, so save and load use the same file.
        File.WriteAllText(Application.persistentDataPath + "Player.json", saveJsonData.ToString());
    }
    /// <summary>
    /// Loading goes through a coroutine, but Player_Load_Co finishes all its work before its first
    /// yield, so the fields are updated before StartCoroutine returns.
    /// </summary>
    public void Player_Load_Func() //캐릭터 데이터 불러오기
    {
        Debug.Log("캐릭터 데이터 불러오기 시작");
        StartCoroutine(Player_Load_Co());
    }
    private IEnumerator Player_Load_Co()
    {
        JsonData PlayerData = JsonMapper.ToObject(File.ReadAllText(Application.persistentDataPath + "Player.json"));
        Player_parsing(PlayerData);
        Debug.Log("캐릭터 데이터 불러오기 완료");
        yield return null;
    }

    /// <summary>
    /// Each key is read from element 0 and cast with LitJson's explicit operators. A key that is
    /// absent, or that holds another JSON type, throws; fields assigned before that point keep
    /// their new values.
    /// </summary>
    public void Player_parsing(JsonData PlayerData) //캐릭터 파싱
    {
        player_warphole_lv = ((int)PlayerData[0]["player_warphole_lv"]);
        player_top_lv = ((int)PlayerData[0]["player_top_lv"]);
        player_lv = ((int)PlayerData[0]["player_lv"]);
        // ToString returns the stored text when the node holds a string.
        player_name = (PlayerData[0]["player_name"].ToString());
        player_exp_max = ((int)PlayerData[0]["player_exp_max"]);
        player_exp = ((int)PlayerData[0]["player_exp"]);
        player_gold = ((int)PlayerData[0]["player_gold"]);
        player_cash = ((int)PlayerData[0]["player_cash"]);
        player_jaryo = ((int)PlayerData[0]["player_jaryo"]);
        player_bokgu = ((int)PlayerData[0]["player_bokgu"]);
        player_REoption = ((int)PlayerData[0]["player_REoption"]);
        player_ticket = ((int)PlayerData[0]["player_ticket"]);
        // Copies up to the live array's length of five and ignores any extra saved entries.
        for (int i = 0; i < player_up_jaryo.Length; i++)
        {
            player_up_jaryo[i] = ((int)PlayerData[0]["player_up_jaryo"][i]);
        }
        // Copies up to the live array's length of three, in the same way.
        for (int i = 0; i < player_potion.Length; i++)
        {
            player_potion[i] = ((int)PlayerData[0]["player_potion"][i]);
        }
        player_weight = ((int)PlayerData[0]["player_weight"]);
        player_weight_max = ((int)PlayerData[0]["player_weight_max"]);
        player_3battle_on = ((bool)PlayerData[0]["player_3battle_on"]);
        player_add_remove_on = ((bool)PlayerData[0]["player_add_remove_on"]);
        player_tutorial_on = ((bool)PlayerData[0]["player_tutorial_on"]);

        // The banner is hidden only when the flag is set; a false value leaves the banner as it
        // is.
        if (player_add_remove_on)
        {
            ad_banner.HideBanner();
        }
        // These refreshes run after every field is set, so they see the loaded values.
        Weight_Cul(); //무게 재연산
        Top_Level_view(); //탑 레벨 보여주기
        OnGUI_Player_info(); //화면 업데이트
    }


    //캐릭터 이름 결정

    /// <summary>
    /// 튜토리얼 및 이름결정
    /// </summary>
    public void OnClicked_Name_Sel()
    {
        // Accepts 1 to 5 characters inclusive. An empty field or a 6-character name goes to the
        // popup, and nothing is saved.
        if (name_InputField.text.Length <= 5 && name_InputField.text.Length >= 1)
        {
            player_name = name_InputField.text; //플레이어의 이름을 결정
            player_lv = 1; //플레이어의 레벨은 1입니다.
            // Each data set is saved once here with its current values, before the tutorial
            // starts.
            Player_Save_Func(); //캐릭터 데이터 저장
            Upgrade_weapone_Save_Func();//강화중 무기 데이터 저장
            Equip_weapone_Save_Func();//장착중 무기 데이터 저장
            Dogam_weapone_Save_Func();//도감용 무기 데이터 저장
            Jewerly_Save_Func();//보석 데이터 저장
            Start_name_Sel_Obj.SetActive(false);//튜토리얼 창 닫음
            OnGUI_Player_info(); //화면 업데이트 – 플레이어 정보
            // This is set after Player_Save_Func runs, so the file still holds the earlier flag
            // value; step 28 of the tutorial sets it true and saves again.
            player_tutorial_on = false;
            // Resetting to 0 and then calling the tutorial shows step 0 and leaves tutorial_num at
            // 1.
            tutorial_num = 0;
            OnClicked_Tutorial_Ctrl();
        }
        else
        {
            OnPopup_Guide("이름은 1~5자리까지 가능합니다.");
        }
    }

    /// <summary>
    /// 효과음 컨트롤타워
    /// </summary>
    public void On_Sound_Effect(int num)
    {
        // num indexes effect_audio_Sound directly; when effects are off, nothing is played and the
        // array is not touched.
        if (effect_audio_On)
        {
            effect_audio_Sound[num].Play();
        }
    }


    /// <summary>
    /// 사운드 컨트롤 함수
    /// </summary>
    public void OnSound_Ctrl()
    {
        // Buttons [0] and [1] always get opposite interactable states for each setting.
        if (main_audio_On)
        {
            main_audio_sel_Button[0].interactable = true;
            main_audio_sel_Button[1].interactable = false;
            // Starts the track at index position_battle; other tracks are not stopped on this
            // path.
            main_audio_sourse_obj[position_battle].Play();
        }
        else
        {
            // Stops every source that is playing, not only the one chosen by position_battle.
            for (int i = 0; i < main_audio_sourse_obj.Length; i++)
            {
                if (main_audio_sourse_obj[i].isPlaying)
                {
                    main_audio_sourse_obj[i].Stop();
                }
            }
            main_audio_sel_Button[0].interactable = false;
            main_audio_sel_Button[1].interactable = true;
        }



        if (effect_audio_On)
        {
            effect_audio_sel_Button[0].interactable = true;
            effect_audio_sel_Button[1].interactable = false;
        }
        else
        {
            effect_audio_sel_Button[0].interactable = false;
            effect_audio_sel_Button[1].interactable = true;
        }
    }

    /// <summary>
    /// Each call shows the step held in tutorial_num and then increments it, so the next click
    /// shows the following step; steps 0 to 30 are handled.
    /// </summary>
    public void OnClicked_Tutorial_Ctrl()
    {
        // All highlight borders are hidden first, so at most one is shown per step.
        for (int i = 0; i < tutorial_border_Obj.Length; i++)
        {
            tutorial_border_Obj[i].SetActive(false);
        }
        tutorial_Panel.SetActive(true);

        switch (tutorial_num)
        {
            case 0:
                // Rich-text color tags wrap the name chosen in OnClicked_Name_Sel.
                tutorial_Text.text = "<color=#FF7830FF>" + player_name + "</color>님 반갑습니다.";
                break;
            case 1:
                tutorial_Text.text = "지금부터 검과함께를 간략하게 설명해드리겠습니다.";
                break;
            case 2:
                tutorial_Text.text = "빨간색 체크박스가 가리키는곳이 레벨과 이름, 경험치입니다.";
                tutorial_border_Obj[0].SetActive(true);
                break;
            case 3:
                tutorial_Text.text = "게임 화폐인 골드(좌측)와 캐쉬머니(우측)입니다.";
                tutorial_border_Obj[1].SetActive(true);
                break;
            case 4:
                tutorial_Text.text = "검과함께를 활용하기 위한 아이템입니다.\n 클릭하여 상세정보를 볼 수 있습니다.";
                tutorial_border_Obj[2].SetActive(true);
                break;
            case 5:
                tutorial_Text.text = "사운드 설정과 개발자정보, 공식카페를 볼 수 있는 환경설정입니다.";
                tutorial_border_Obj[3].SetActive(true);
                break;
            case 6:
                tutorial_Text.text = "게임 가이드를 확인 할 수 있는 안내창입니다.";
                tutorial_border_Obj[4].SetActive(true);
                break;
            case 7:
                tutorial_Text.text = "다음은 게임 기능에 대하여 간략하게 설명하겠습니다.";
                break;
            case 8:
                tutorial_Text.text = "대장간에서 무기를 업그레이드하여 장착 할 수 있습니다.";
                tutorial_border_Obj[5].SetActive(true);
                break;
            case 9:
                tutorial_Text.text = "업그레이드중인 무기를 일정 금액으로 판매 할 수 있습니다.";
                tutorial_border_Obj[5].SetActive(true);
                break;
            case 10:
                tutorial_Text.text = "업그레이드 실패 시 복구주문서나 광고시청으로 무기를 복구 할 수 있습니다.";
                tutorial_border_Obj[5].SetActive(true);
                break;
            case 11:
                tutorial_Text.text = "업그레이드 실패 시 분해하여 철조각(강화재료)을 획득 할 수 있습니다.";
                tutorial_border_Obj[5].SetActive(true);
                break;
            case 12:
                tutorial_Text.text = "무기관리에서 장착중인 무기정보를 확인하고 전설등급까지 강화 할 수 있습니다.";
                tutorial_border_Obj[6].SetActive(true);
                break;
            case 13:
                tutorial_Text.text = "옵션재부여권을 사용하여 무기의 옵션을 재부여 할 수 있습니다.";
                tutorial_border_Obj[6].SetActive(true);
                break;
            case 14:
                tutorial_Text.text = "도감에 등록하여 무기를 보관하고 재사용 할 수 있습니다.";
                tutorial_border_Obj[6].SetActive(true);
                break;
            case 15:
                tutorial_Text.text = "전설등급 무기의 경우 내구도를 수리 할 수 있습니다.";
                tutorial_border_Obj[6].SetActive(true);
                break;
            case 16:
                tutorial_Text.text = "보석관리에서 무기의 소켓을 추가할 수 있습니다.";
                tutorial_border_Obj[7].SetActive(true);
                break;
            case 17:
                tutorial_Text.text = "무기 소켓에 특수한 능력이 있는 보석을 장착 할 수 있습니다.";
                tutorial_border_Obj[7].SetActive(true);
                break;
            case 18:
                tutorial_Text.text = "균열의탑 층수만큼 보석 등급을 강화하여 보석옵션을 강화 할 수 있습니다.";
                tutorial_border_Obj[7].SetActive(true);
                break;
            case 19:
                tutorial_Text.text = "무기에 장착된 보석 제거시 골드가 필요합니다.";
                tutorial_border_Obj[7].SetActive(true);
                break;
            case 20:
                tutorial_Text.text = "도감에서 등록된 무기목록을 확인하고 무기를 복사 할 수 있습니다.";
                tutorial_border_Obj[8].SetActive(true);
                break;
            case 21:
                tutorial_Text.text = "워프홀 전투에서 각종 재료와 입장권을 획득 할 수 있습니다.";
                tutorial_border_Obj[9].SetActive(true);
                break;
            case 22:
                tutorial_Text.text = "고블린 전투에서 타격한 데미지만큼 골드를 획득 할 수 있습니다.";
                tutorial_border_Obj[9].SetActive(true);
                break;
            case 23:
                tutorial_Text.text = "균열의탑 전투에서 보석조각과 보석, 집행검 강화재료를 획득 할 수 있습니다.";
                tutorial_border_Obj[9].SetActive(true);
                break;
            case 24:
                tutorial_Text.text = "상점에서 각종 재화를 구매 할 수 있습니다.";
                tutorial_border_Obj[10].SetActive(true);
                break;
            case 25:
                tutorial_Text.text = "상점에서 광고제거권과 3배속전투 이용권을 구매 할 수 있습니다.";
                tutorial_border_Obj[10].SetActive(true);
                break;
            case 26:
                tutorial_Text.text = "광고보상을 다시 이용하려면 전투를 해야합니다.";
                break;
            case 27:
                tutorial_Text.text = "나만의 특별한 검을 만들어 함께 즐겨보세요.";
                break;
            case 28:
                tutorial_Text.text = "당신의 즐거움을 위해 5만골드를 드립니다.";
                // Step 28 grants 50000 gold each time it is reached; for example, 1000000 gold
                // becomes 1050000. This is also the step that marks the tutorial as done and saves
                // it.
                player_gold += 50000;
                OnGUI_Player_info(); //화면 업데이트
                player_tutorial_on = true;
                Player_Save_Func();
                break;
            case 29:
                tutorial_Text.text = "Good Luck";
                break;
            case 30:
                // The last step clears the text and hides the panel, leaving tutorial_num at 31.
                tutorial_Text.text = "";
                tutorial_Panel.SetActive(false);
                break;
        }
        tutorial_num++;
    }

    private void Awake()
    {
        // Store setup runs only while no controller exists; the controller is assigned later, in
        // OnInitialized.
        if (storeController == null)
        {
            // OnBtnPurchaseClicked's index and ProcessPurchase's comparisons both rely on this
            // order; for example, index 6 is remove_ad.
            sProductIds = new string[] { "package_1", "package_2", "package_3", "cash_1000", "cash_5000", "cash_10000", "remove_ad", "battle_spd_up" };
            this.InitStore();
        }

    }

    private void InitStore()
    {
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        for (int i = 0; i < sProductIds.Length; i++)
        {
            // Every product, including the ad removal and the speed pass, is registered as
            // Consumable, with its Google Play id equal to its product id.
            builder.AddProduct(sProductIds[i], ProductType.Consumable, new IDs
            {
                { sProductIds[i], GooglePlay.Name }
            });
        }
        // Initialization is asynchronous; the result arrives in OnInitialized or
        // OnInitializeFailed on this listener.
        UnityPurchasing.Initialize(this, builder);
    }

    // OnInitialized는 초기화 성공을 알립니다.
    void IStoreListener.OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        // Storing the controller is what lets OnBtnPurchaseClicked start purchases.
        storeController = controller;
        txtLog = "결제 기능 초기화 완료";

        Debug.Log(txtLog);
    }

    // OnInitializeFailed는 초기화 실패를 알립니다.
    void IStoreListener.OnInitializeFailed(InitializationFailureReason error)
    {
        // storeController stays null here, so every later purchase click logs and returns.
        txtLog = "OnInitializeFailed" + error;

        Debug.Log(txtLog);
    }


    // 유니티 스크립트로 상품 구입을 요청한다.
    public void OnBtnPurchaseClicked(int index)
    {
        // A click before initialization finishes, or after it fails, logs and returns without
        // starting a purchase.
        if (storeController == null)
        {

            txtLog = "구매 실패 : 결제 기능 초기화 실패";
            Debug.Log(txtLog);

            return;
        }
        // index must be 0 to 7; for example, 3 requests cash_1000.
        storeController.InitiatePurchase(sProductIds[index]);
    }

    // 구글 스토어 측에서 결제에 성공하였음을 알리면 각 항목별로 지급을 수행한다.
    PurchaseProcessingResult IStoreListener.ProcessPurchase(PurchaseEventArgs e)
    {
        // This starts true, and only an IAPSecurityException from validation turns it false.
        bool validPurchase = true;


        // The validator checks the receipt against the bundled Google Play and Apple tangle data
        // and the app identifier.
        var validator = new CrossPlatformValidator(GooglePlayTangle.Data(), AppleTangle.Data(), Application.identifier);
        try
        {
            // On Google Play, result has a single product ID.
            // On Apple stores, receipts contain multiple products.
            var result = validator.Validate(e.purchasedProduct.receipt);
            for (int i = 0; i < result.Length; i++)
            {
                // Each validated receipt entry is reported to Unity Analytics as a transaction
                // with the product's localized price and currency code.
                Analytics.Transaction(result[i].productID, e.purchasedProduct.metadata.localizedPrice,
                    e.purchasedProduct.metadata.isoCurrencyCode, result[i].transactionID, null);


            }
        }
        catch (IAPSecurityException)
        {
            validPurchase = false;
        }


        if (validPurchase)
        {
            Debug.Log("구매 완료");
            // Dispatch compares the product id with sProductIds in order; an id that matches none
            // of them grants nothing.
            if (e.purchasedProduct.definition.id.Equals(sProductIds[0])) // package_1
            {
                TEST_ITEM_IN(); //베이직 패키지
            }
            else if (e.purchasedProduct.definition.id.Equals(sProductIds[1])) // package_2
            {
                TEST_ITEM_IN2(); //고급 패키지
            }
            else if (e.purchasedProduct.definition.id.Equals(sProductIds[2])) // package_3
            {
                // Unlike the other two packages, package_3 also runs the ad-removal handler and
                // saves the player.
                On_Add_Remove_Ctrl(); //광고 제거
                TEST_ITEM_IN3(); // 프리미엄 패키지
                Player_Save_Func(); //캐릭터 데이터 저장
            }
            else if (e.purchasedProduct.definition.id.Equals(sProductIds[3])) // cash_1000
            {
                TEST_SHOT_CASH(1000); // 캐쉬 1000
            }
            else if (e.purchasedProduct.definition.id.Equals(sProductIds[4])) // cash_5000
            {
                TEST_SHOT_CASH(5000); // 캐쉬 5000
            }
            else if (e.purchasedProduct.definition.id.Equals(sProductIds[5])) // cash_10000
            {
                TEST_SHOT_CASH(10000); // 캐쉬 10000
            }
            else if (e.purchasedProduct.definition.id.Equals(sProductIds[6])) // remove_ad
            {
                // The save runs after the ad-removal handler, so the player record is written with
                // whatever that handler changed.
                On_Add_Remove_Ctrl(); //광고 제거
                Player_Save_Func(); //캐릭터 데이터 저장
            }
            else if (e.purchasedProduct.definition.id.Equals(sProductIds[7])) // battle_spd_up
            {
                //2배속 터치 권한 구매
                TEST_SHOP_3BATTLE_PERCHASE(); // 3배속 이용권
                Player_Save_Func(); //캐릭터 데이터 저장
            }
        }
        else
        {
            txtLog = "구매 실패 : 비정상 결제";
            Debug.Log(txtLog);
        }

        // Complete is returned on both the valid and the invalid path, so the store treats this
        // transaction as finished and does not deliver it again.
        return PurchaseProcessingResult.Complete;
    }

    //구매 실패 시 OnPurchaseFailed가 호출된다.
    void IStoreListener.OnPurchaseFailed(Product i, PurchaseFailureReason error)
    {

        // A cancellation by the user is not logged; every other failure reason is.
        if (!error.Equals(PurchaseFailureReason.UserCancelled))
        {
            txtLog = "구매 실패 : " + error;
            Debug.Log(txtLog);
        }
    }

    public void GO_libu()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.forgegame");
        if(!libu_panel.activeSelf){return;} // 리뷰 보상은 레벨 5 리뷰 창에서 한 번만
        libu_panel.SetActive(false);
        // The panel is closed before the 100 cash is added, so a second call finds it inactive and
        // grants nothing.
        player_cash = player_cash + 100;
        OnGUI_Player_info();//화면 업데이트
        Player_Save_Func();


    }
}
