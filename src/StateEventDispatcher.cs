/*
 * Bridges server messages to client behavior. Start attaches handlers for version-update and
 * horse-race-lamp messages on ErlSocketManager.eventDispatcher, and OnDestroy detaches them.
 * Update polls the static version-update fields every frame and shows the prompt through
 * globalConfig once conditions allow. A self-restarting coroutine forces garbage collection and
 * unloads unused assets every 60 seconds while GameStateControl.isStartGame is false.
 */
using UnityEngine;
using data;
using System.Collections;

public class StateEventDispatcher : MonoBehaviour
{
    public GlobalConfig globalConfig;
    public CallWebServer callWebServer;
	public static bool isHaveVersionUpDate = false;
	public static string newVersionUrl = string.Empty;
	public static string newVersionDec = string.Empty;
	public static bool isForce;
	private static bool isShowUpdateVersionTips=false;

    private void Start()
    {
        ErlSocketManager.eventDispatcher.updateVersionMsg += updateVersion;
        ErlSocketManager.eventDispatcher.getHorseRaceLampMsg += getHRLampData;
         // The string form of StartCoroutine passes 60 as the delay argument and lets OnDestroy
         // stop the coroutine by the same name.
         StartCoroutine("checkNetAndGc", 60);
    }

    private void Update()
    {
        updateVersionJudge();
    }

    /// <summary>
    /// Waits until isOnLineGame is false. A forced update is shown every time the flag is set. A
    /// non-forced one is shown only once per run, because isShowUpdateVersionTips is static and
    /// never reset; after that, isHaveVersionUpDate stays set.
    /// </summary>
    private void updateVersionJudge()
    {
        if (isHaveVersionUpDate && !GameStateControl.isOnLineGame)
        {
                if(isForce)
                {
                    globalConfig.publishUISetting.updateVersionTipsShow(isForce, newVersionUrl, newVersionDec);
                    isHaveVersionUpDate = false;
                }
                else if(!isShowUpdateVersionTips)   {
				    globalConfig.publishUISetting.updateVersionTipsShow(isForce, newVersionUrl, newVersionDec);
				    isHaveVersionUpDate = false;
                    isShowUpdateVersionTips=true;
		    }
        }
    }

    void updateVersion()
    {
        callWebServer.callUpdateVersion(globalConfig.selfData.mid.ToString());
    }

    void getHRLampData(int kind, string phpStr, int type, int place, int money, string name)
    {
        HorseRaceLampManager hrma = globalConfig.hrLampManager;
        if (kind == 1)
        {
            SystemData data = new SystemData();
            data.phpStr = phpStr;
            data.kind = kind;
            hrma.setRecordData(data);
        }
        else
        {
            // For a kind other than 1, only types 2 and 3 become HonourData records; any other
            // type is dropped.
            switch (type)
            {
                case 2:
                case 3:
                    HonourData data = new HonourData();
                    data.type = type;
                    data.place = place;
                    data.money = money;
                    data.name = name;
                    hrma.setRecordData(data);
                    break;
            }
        }
    }

    IEnumerator checkNetAndGc(int delay)
    {
        yield return new WaitForSeconds(delay);
        if (!GameStateControl.isStartGame)
        {
            System.GC.Collect();
            Resources.UnloadUnusedAssets();
        }
        // Each run starts the next, so the check repeats every 60 seconds until OnDestroy stops
        // it.
        StartCoroutine("checkNetAndGc", 60);
    }

    private void OnDestroy()
    {
        StopCoroutine("checkNetAndGc");
        ErlSocketManager.eventDispatcher.updateVersionMsg -= updateVersion;
        ErlSocketManager.eventDispatcher.getHorseRaceLampMsg -= getHRLampData;
    }
}
