/*
 * Runs the title scene. It applies the saved music and button-sound settings from PlayerPrefs,
 * shows the logo panel for 3.5 seconds, and when start is pressed, loads the game scene
 * asynchronously while a fill bar shows progress.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class J_LoginManager : MonoBehaviour
{
    public Image loading_bar;
    public GameObject LoGo_panel;
    public AudioSource[] audio;

    public bool buttonaudio = true;
    bool scene_loading = false; // 시작 버튼을 두 번 눌러도 게임 씬은 한 번만 불러온다

    
    private void Start()
    {
        int int_on = 1;
        // When the key is missing, the default 1 is returned, so music plays on first launch.
        int_on = PlayerPrefs.GetInt("main_audio_On", int_on);
        if(int_on == 1)
        {
            audio[0].Play();
        }
        else
        {
            if (audio[0].isPlaying)
            {
                audio[0].Stop();
            }
        }

        int_on = 1;
        int_on = PlayerPrefs.GetInt("effect_audio_On", int_on);
        if (int_on == 1)
        {
            buttonaudio = true;
        }
        else
        {
            buttonaudio = false;
        }

        StartCoroutine(Logo_Ctrl());

    }
    IEnumerator Logo_Ctrl()
    {
        LoGo_panel.SetActive(true);
        yield return new WaitForSeconds(3.5f);//로고 넘어가는 시간
        LoGo_panel.SetActive(false);
    }
    IEnumerator AsynchronousLoad()
    {
        //로딩 중 처리
        yield return new WaitForSeconds(1f);
        SceneManager.LoadSceneAsync("02. GameScene");
    }

    public void OnClicked_Start()
    {
        if (scene_loading)
        {
            return;
        }
        scene_loading = true;
        if (buttonaudio)
        {
            audio[1].Play();
        }

        if (audio[0].isPlaying)
        {
            audio[0].Stop();
        }
        StartCoroutine(LoadSceneCRT());
    }
    IEnumerator LoadSceneCRT()
    {
        float startTime = Time.time;
        var op = SceneManager.LoadSceneAsync("02. GameScene");
        // While activation is held back, Unity stops reported progress at 0.9, so the bar fills at
        // most to 0.9 until activation.
        op.allowSceneActivation = false;

        while (!op.isDone)
        {
            yield return null;
            loading_bar.fillAmount = op.progress;
            // Activation waits until 1.6 seconds have passed and loading has reached 0.9; a load
            // that reaches 0.9 after 0.4 seconds still waits until 1.6 seconds.
            if (Time.time - startTime >= 1.6f)
            {
                if (op.progress >= 0.9f)
                {
                    op.allowSceneActivation = true;
                }

            }
        }
    }


}
