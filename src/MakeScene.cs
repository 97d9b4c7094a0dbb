/*
 * Plays a one-shot success or fail animation, or a looping idle, on the Spine skeleton's track 0;
 * each call replaces what that track played.
 */
using Spine.Unity;
using UnityEngine;

public class MakeScene : MonoBehaviour
{
    //강화 성공 애니메이션
    public void Success()
    {
        GetComponent<SkeletonAnimation>().AnimationState.SetAnimation(0, "success", false);
    }
    //강화 실패 애니메이션
    public void Fail()
    {
        GetComponent<SkeletonAnimation>().AnimationState.SetAnimation(0, "fail", false);
    }
    //대기 애니메이션으로 복귀
    public void Close()
    {
        GetComponent<SkeletonAnimation>().AnimationState.SetAnimation(0, "idle", true);
    }
}
