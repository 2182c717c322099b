/*
 * Welcome panel for new players. It shows a 3000 reward, plays the welcome voice and reveals the
 * skip panel after 8 s. The pay button replaces the global game place with a guide place. When
 * scene 1 is loaded, it loads scene 2 and spins the loading icon. Skip closes the panel and clears
 * the player's newcomer flag.
 */
using System.Collections;
using data;
using Elvevex.Events;
using UnityEngine;


public class NewHandView : MonoBehaviour, IAnimation
{
    public GameObject skipPanelGO;
    public GameObject bgMask;
    public UILabel rewardTxt;
    public UISprite loadingMc;
    private int rewardCount = 3000;

    void Start()
    {
        loadingMc.gameObject.SetActive(false);
        NGUITools.SetActive(skipPanelGO, false);
        // The skip panel stays hidden for the first 8 s. OnDestroy cancels this if the panel
        // closes sooner.
        Invoke("displaySkip", 8.0f);

        rewardTxt.text = string.Empty + rewardCount;

        SoundEffect sound = SoundEffect.Instance;
        sound.PlayVoice(sound.Snd_newhand_welcome);

	}


    void OnDestroy()
    {
        CancelInvoke("displaySkip");
    }


    public void OnAnimationStart()
    {
        // The background mask is hidden while the opening animation plays and shown once it ends.
        bgMask.SetActive(false);
    }


    public void OnAnimationEnded()
    {
        bgMask.SetActive(true);
    }

    void onClickPay()
    {
        SoundEffect.PlayBtnEffect();

        // Replaces the shared GameConfig.gamePlace with a guide place: table 0, background 3.
        GameConfig.gamePlace = new GamePlace();
        GameConfig.gamePlace.PlaceType = GameType.Guide;
        GameConfig.gamePlace.TableID = 0;
        GameConfig.gamePlace.TableBkID = 3;

        
        // Scene 2 is loaded only from scene 1. The statistics tag is recorded either way.
        if (Application.loadedLevel == 1)
        {
            Application.LoadLevelAsync(2);
            loadingMc.gameObject.SetActive(true);
            StartCoroutine(setLightSpin());
        }

        //统计标签
        AppController.Instance.XData.needStatistics("enterNewerCourse");
    }


    /// <summary>
    /// Each step rotates the icon 10° about z over 0.2 s and then starts again. For example, z =
    /// 355 targets 345.
    /// </summary>
    IEnumerator setLightSpin()
    {
        Vector3 euler = loadingMc.transform.eulerAngles;
        float dz = euler.z % 360;
        euler.z = dz - 10;
        Quaternion qua = new Quaternion();
        qua.eulerAngles = euler;
        TweenRotation.Begin(loadingMc.gameObject, 0.2f, qua);

        yield return new WaitForSeconds(0.2f);

        StartCoroutine(setLightSpin());
    }


    void onClickSkip()
    {
        close();
        //统计标签
        AppController.Instance.XData.needStatistics("skipNewerCourse");
        // Skipping clears the newcomer flag; the pay path does not.
        AppController.Instance.Player.IsNewer = false;

    }


    void close()
    {
        SoundEffect.PlayBtnEffect();

        UIManager.Instance.CloseAndDispose(gameObject, "newhand/newHand");
    }


    void displaySkip()
    {
        NGUITools.SetActive(skipPanelGO, true);
    }
}
