using UnityEngine;
using UnityEngine.Advertisements;

public class J_Add_bannerCtrl : MonoBehaviour
{
    private void Awake()
    {
        // Runs on Awake, so the banner shows as soon as this object loads.
        Advertisement.Banner.Show("banner"); //배너 광고 보여주기
    }

    public void HideBanner()
    {
        Advertisement.Banner.Hide(); //배너 광고 숨기기
    }
}
