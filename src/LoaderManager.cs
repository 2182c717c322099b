/*
 * Keeps a name-keyed cache of Unity objects, plus a scene singleton that owns the message bus,
 * that cache, an HttpLoader component and an HttpCaller built on it. Awake wires these together,
 * so Instance and the static listener helpers work only after Awake has run. HttpError broadcasts
 * from the loader reach onLoadErrorHandler, which shows a tip and may schedule a login retry.
 */
using UnityEngine;
using System.Collections.Generic;
using Elvevex.Events;


/// <summary>
/// 资源文件管理类 包括资源缓存
/// </summary>
public class ResoursePool
{
    /// <summary>
    /// Created lazily on the first add and set back to null by Clear.
    /// </summary>
    private Dictionary<string, Object> _resourses;

    /// <summary>
    /// 添加资源
    /// </summary>
    /// <typeparam name="T">资源类名</typeparam>
    /// <param name="name">资源名称</param>
    /// <param name="res">资源</param>
    /// <returns>添加成功的资源</returns>
    public T AddResourse<T>(string name, T res) where T : Object
    {
        if (_resourses == null)
            _resourses = new Dictionary<string, Object>();

        // An existing entry is overwritten, and the old object is not destroyed.
        if (!_resourses.ContainsKey(name))
            _resourses.Add(name, res);
        else
            _resourses[name] = res;
        return res;
    }

    /// <summary>
    /// 删除资源
    /// </summary>
    /// <param name="name">资源名称</param>
    public void RemoveResourse(string name)
    {
        if (_resourses != null && _resourses.ContainsKey(name))
        {
            // The object is destroyed before its entry is removed. Unity's null check skips
            // objects that are already destroyed.
            if (_resourses[name] != null)
                Object.Destroy(_resourses[name]);
            _resourses.Remove(name);
        }
    }

    /// <summary>
    /// 获取资源
    /// </summary>
    /// <typeparam name="T">资源类名</typeparam>
    /// <param name="name">资源名称</param>
    /// <returns>获取到的资源</returns>
    public T GetResourse<T>(string name) where T : Object
    {
        if (_resourses != null && _resourses.ContainsKey(name))
            return _resourses[name] as T;
        return null;
    }

    /// <summary>
    /// 清理资源
    /// </summary>
    public void Clear()
    {
        // Entries are dropped without destroying their objects.
        if (_resourses != null)
            _resourses.Clear();
        _resourses = null;
    }
}

/// <summary>
/// 资源与网络访问管理类
/// </summary>
public class LoaderManager : MonoBehaviour
{
    private static LoaderManager _instance;
    /// <summary>
    /// 消息管理类
    /// </summary>
    private EventMessage<string> _message;
    private ResoursePool _resousePool;
    private HttpLoader _httpLoader;
    private HttpCaller _httpCaller;

    public EventMessage<string> Message { get { return _message; } }
    public ResoursePool Resourse { get { return _resousePool; } }
    public HttpCaller PhpCaller { get { return _httpCaller; } }
    public static LoaderManager Instance { get { return _instance; } }

    private void Awake()
    {
        // Each Awake overwrites the singleton, so the most recently awoken manager is Instance.
        _instance = this;
        _message = new EventMessage<string>();
        _resousePool = new ResoursePool();
        _httpLoader = gameObject.AddComponent<HttpLoader>();
        // Must precede any request so that loader failures have a bus to broadcast on.
        _httpLoader.SetMessage(_message);
        _httpCaller = new HttpCaller(_httpLoader);
    }

    private void Start()
    {
        RegistListener(HttpLoader.HttpError, onLoadErrorHandler);
    }

    void onLoadErrorHandler(IEventData<string> e)
    {
        // The cast relies on the event data being the URL string that HttpLoader broadcasts.
        EventData<string, string> data = (EventData<string, string>)e;

        switch (e.EventKey)
        {
            case HttpLoader.HttpError:
                UIManager.ShowSystemTips("无法连接服务器，请检查您的网络!", UIManager.SystemTipType.ErrorType, 2);
                break;
            case HttpLoader.ParseError:
                UIManager.ShowSystemTips("数据解析出错!", UIManager.SystemTipType.ErrorType, 2);
                break;
        }

        // A failed login URL schedules a retry in 3 seconds. Invoke finds the method by name, so
        // renaming loginAgain breaks the retry.
        if (data.Data.EndsWith("?m=member&p=login"))
        {
            Invoke("loginAgain", 3);
        }
    }

    private void loginAgain()
    {
        // The retry is skipped while the device has no network.
        if (AppConfig.Instance.NetworkReach != NetworkReachability.NotReachable)
            PhpCaller.CallUserLogin();
    }

    private void OnDestroy()
    {
        RemoveListener(HttpLoader.HttpError, onLoadErrorHandler);
    }

    /// <summary>
    /// 加载资源，传统Resource加载。再外层封装了一层缓存，当加载同一资源时不再进行实例化操作。
    /// </summary>
    /// <typeparam name="T">资源类名</typeparam>
    /// <param name="name">资源名称</param>
    /// <returns>加载到的资源</returns>
    public T GetResourse<T>(string name, bool isCache = true) where T : Object
    {
        // A cache hit returns the same instance, so repeated calls share one object.
        T asset = _resousePool.GetResourse<T>(name);
        if (asset != null)
            return asset;

        asset = Resources.Load<T>(name);
        if (asset != null)
        {
            // The cache stores the instantiated copy, not the loaded asset. When isCache is false,
            // every call creates a new copy.
            asset = Instantiate(asset) as T;
            if (isCache)
                _resousePool.AddResourse(name, asset);
            return asset;
        }
        return null;
    }

    public static void RegistListener(string eventKey, EventMessage<string>.MessageHandler handler)
    {
        // Relies on Instance, so calling it before Awake throws.
        Instance._message.AddListener(eventKey, handler);
    }

    public static void RemoveListener(string eventKey, EventMessage<string>.MessageHandler handler)
    {
        Instance._message.RemoveListener(eventKey, handler);
    }
}
