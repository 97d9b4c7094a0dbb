/*
 * Grants an in-game item for watching a rewarded video ad, but only after the game manager's
 * battle counter reaches 10. OnClicked_Reward checks the counter and shows the ad. The ad's result
 * callback calls Reward only for a view watched to the end. Reward adds the item chosen by num,
 * resets the counter, then refreshes the display and saves.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class J_Add_RewardCtrl : MonoBehaviour
{
    /// <summary>
    /// 광고 보상 : 3.골드 4.자수정 5.입장권 6.복구주문서 7.옵션재부여권 8.보석
    /// </summary>
    public void OnClicked_Reward(int num)
    {
        J_GameManager gm = GameObject.Find("GameManager").GetComponent<J_GameManager>();
        if (gm.add_reward_battle_count < 10)
        {
            Debug.Log("광고보상 불가 : 전투 부족");
            gm.OnPopup_Guide("전투를 해야 광고보상을 받을 수 있습니다.");
            gm.OnPlay_Fail_sound();
            return;
        }
        ShowOptions options = new ShowOptions();
        options.resultCallback = (result) =>
        {
            if (result == ShowResult.Finished) //광고를 끝까지 본 경우만 보상
            {
                Reward(gm, num);
            }
        };
        // The reward comes only through the callback above, so a skipped or failed view grants
        // nothing and leaves the counter as it was.
        Advertisement.Show("rewardedVideo", options);
    }

    void Reward(J_GameManager gm, int num)
    {
        // A num outside 3 to 8 grants nothing, yet the counter is still reset and the game saved.
        switch (num)
        {
            case 3: gm.player_gold += 1000000; gm.player_item_get_Anim[0].Play(0); break;
            case 4: gm.player_cash += 100; gm.player_item_get_Anim[1].Play(0); break;
            case 5: gm.player_ticket += 10; gm.player_item_get_Anim[5].Play(0); break;
            case 6: gm.player_bokgu += 1; gm.player_item_get_Anim[3].Play(0); break;
            case 7: gm.player_REoption += 1; gm.player_item_get_Anim[4].Play(0); break;
            case 8: gm.Get_Jewerly_ADD_perchase(1); break;
        }
        gm.add_reward_battle_count = 0; //다시 전투해야 광고보상 가능
        gm.On_Sound_Effect(2);
        gm.OnGUI_Player_info();
        gm.Player_Save_Func();
    }
}
