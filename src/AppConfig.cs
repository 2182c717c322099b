/*
 * Holds the app's connection, login, user, device, feedback and payment settings on one
 * MonoBehaviour that other code reads through the static Instance. Awake registers that instance,
 * keeps it alive across scene loads and fills DeviceId from PlayerCache.UDID. PlatId and
 * NetworkReach are derived on read.
 */
using UnityEngine;

public class AppConfig : MonoBehaviour
{
    public int Channel;
    public string VersionName;
    public int VersionCode;
    public int ServerVersionCode;
    public string IP;
    public int Port;

    public string HttpUrl;
    public int Mid;
    public string Mtkey;
    public string LoginTarget;

    public string Sitemid;
    public string UserName;
    public int UserSex;
    public string UserPhoto;

    public string Token;
    public string Password;
    public string DeviceId;
    public string PushId;
    public string DeviceInfo;
    
    public SimNetwork DeviceSim;

    public string FEEDBACK_CODE;
    public string FEEDBACK_NAME;
    public string FEEDBACK_URL;

    public int PaySid;
    public int PayAppid;
    
    /// <summary>
    /// Guest logins are identified by DeviceId and every other LoginTarget by Sitemid. The match is
    /// an exact comparison against the name of LoginType.guest.
    /// </summary>
    public string PlatId
    {
        get
        {
            
            if (LoginTarget == LoginType.guest.ToString())
            {
                return DeviceId;
            }
            else
            {
                return Sitemid;
            }
        }
    }

    private NetworkReachability pNetworkReach;
    public NetworkReachability NetworkReach
    {
        // Whenever Unity reports no internet, the stored value is overwritten with NotReachable,
        // and it stays that way until the setter assigns something else. A reachable state is
        // never restored here.
        get
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                pNetworkReach = NetworkReachability.NotReachable;
            }
            return pNetworkReach;
        }
        set
        {
            pNetworkReach = value;
        }
    }

    private static AppConfig _instance;
    /// <summary>
    /// Null until Awake has run on some instance. A later Awake replaces the reference with the
    /// newer component.
    /// </summary>
    public static AppConfig Instance
    {
        get
        {
            return _instance;
        }
    }
    void Awake()
    {
        _instance = this;

        DontDestroyOnLoad(this);
        
        // Replaces any DeviceId set in the inspector, so PlatId for guests always reflects
        // PlayerCache.UDID after Awake.
        DeviceId = PlayerCache.UDID;        
    }
}
