/*
 * Builds JSON request bodies, sends them as the "api" field of a WWW form POST or fetches raw
 * bytes and asset bundles, and hands each result to a callback packed into an HttpParser. Every
 * public request method starts a coroutine and returns at once. The coroutine yields until the WWW
 * finishes, then either invokes the handler or logs the failure. Text request failures and parse
 * failures are broadcast on the EventMessage assigned through SetMessage, which must be set before
 * any such request completes.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Elvevex.Events;
using error;

/// <summary>
/// Http 类型的头协议 包括 PHP ,XML，bytes流下载 AB下载
/// </summary>
public struct HttpBuilder
{
    public int Chn;
    public int Version;
    public int Mid;
    public string Mtkey;
    public string strParam;

    /// <summary>
    /// Appends one quoted string pair to the comma-separated body of the param object. For example,
    /// on an empty builder AddParams("a","b") leaves strParam as "a":"b", and a later
    /// AddParams("n",5) makes it "a":"b","n":5. Because HttpBuilder is a struct, the change lands
    /// only on the variable it is called on.
    /// </summary>
    public void AddParams(string key, string value)
    {
        StringBuilder sb = new StringBuilder(strParam);
        // The comma is written only when something precedes it, so the first pair has no leading
        // separator.
        if (!string.IsNullOrEmpty(strParam))
            sb.Append(",");

        sb.AppendFormat("\"{0}\":\"{1}\"", key, value);
        strParam = sb.ToString();
    }

    /// <summary>
    /// Works like the string overload but writes the value unquoted, so it appears as a JSON
    /// number.
    /// </summary>
    public void AddParams(string key, int value)
    {
        StringBuilder sb = new StringBuilder(strParam);
        if (!string.IsNullOrEmpty(strParam))
            sb.Append(",");

        sb.AppendFormat("\"{0}\":{1}", key, value);
        strParam = sb.ToString();
    }

    /// <summary>
    /// Clears only the accumulated params; Chn, Version, Mid and Mtkey keep their values.
    /// </summary>
    public void Reset()
    {
        strParam = null;
    }

    /// <summary>
    /// With Chn 1, Version 2, Mid 3, Mtkey "k" and strParam "a":"b", the result is
    /// {"chn":1,"version":2,"mid":3,"mtkey":"k","param":{"a":"b"}}.
    /// </summary>
    public string build()
    {
        StringBuilder sb = new StringBuilder();
        sb.AppendFormat("{{\"chn\":{0},", Chn);
        sb.AppendFormat("\"version\":{0},", Version);
        sb.AppendFormat("\"mid\":{0},", Mid);
        sb.AppendFormat("\"mtkey\":\"{0}\",", Mtkey);
        // Doubled braces are literal braces: strParam is wrapped in {…} and a final } closes the
        // outer object. A null strParam gives "param":{}.
        sb.AppendFormat("\"param\":{{{0}}}}}", strParam);
        return sb.ToString();
    }
}
/// <summary>
/// PHP返回协议解析器 包括标准和非标准协议
/// </summary>
public struct HttpParser
{
    public int Flag;
    public string StrTime;
    public int UnixTime;
    public string DiffTime;
    public Dictionary<string, object> Success;
    public byte[] bytes;
    public AssetBundle assets;
    public Texture2D texture;

    /// <summary>
    /// Reads flag, time, timestamp, diffTime and success from the JSON text. Flag 1 gives
    /// DataSuccess and any other flag gives DataError. Null or empty text gives DataNothing and
    /// leaves every field at its default.
    /// </summary>
    public ParseCode Parse(string httpText)
    {
        ParseCode code;
        if (!string.IsNullOrEmpty(httpText))
        {
            Dictionary<string, object> node = JSONFXControl.getJsonDict(httpText);
            Flag = (int)node["flag"];
            StrTime = node["time"].ToString();
            UnixTime = Convert.ToInt32(node["timestamp"]);
            DiffTime = node["diffTime"].ToString();
            // The as cast leaves Success null when "success" is not a JSON object.
            Success = node["success"] as Dictionary<string, object>;
            code = Flag == 1 ? ParseCode.DataSuccess : ParseCode.DataError;
        }
        else
        {
            code = ParseCode.DataNothing;
        }

        return code;
    }
}

/// <summary>
/// 各种类型Http加载器
/// </summary>
public class HttpLoader : MonoBehaviour
{
    /// <summary>
    /// Http加载完成
    /// </summary>
    public const string HttpComplete = "http_complete";
    /// <summary>
    /// Http加载中
    /// </summary>
    public const string HttpProgress = "http_progress";
    /// <summary>
    /// Http加载出错
    /// </summary>
    public const string HttpError = "http_error";
    /// <summary>
    /// Http数据解析出错
    /// </summary>
    public const string ParseError = "parse_error";

    /// <summary>
    /// Http加载后拿到数据后回调
    /// </summary>
    /// <param name="response">回调参数</param>
    public delegate void HttpResponseHandler(HttpParser response);

    /// <summary>
    /// 消息管理类
    /// </summary>
    private EventMessage<string> _message;

    /// <summary>
    /// Must run before any request fails, since the coroutines broadcast through this field.
    /// </summary>
    public void SetMessage(EventMessage<string> message)
    {
        _message = message;
    }

    public void Boardcast<T>(string eventKey, T eventData)
    {
        _message.Boardcast(eventKey, eventData);
    }

	/// <summary>
	/// Posts the built JSON under "api", and the reply goes through flag-checked standard parsing.
	/// The builder arrives by value, so building here leaves the caller's copy untouched.
	/// </summary>
	public void HttpPostRequest( string url, HttpBuilder builder, HttpResponseHandler responseHandler )
	{
		string strbuilder = builder.build();
		DebugUtils.Log( "http request:", url, strbuilder );

		WWWForm form = new WWWForm();
		form.AddField( "api", strbuilder );

		StartCoroutine( httpStandardText( url, form, responseHandler ) );
	}

	/// <summary>
	/// Posts the given string unchanged, and the reply is read as a plain JSON dictionary without
	/// any flag check.
	/// </summary>
	public void HttpPostRequest( string url, string param, HttpResponseHandler responseHandler )
	{
		DebugUtils.Log( "http request:", url, param );

		WWWForm form = new WWWForm();
		form.AddField( "api", param );

		StartCoroutine( httpNonstandardText( url, form, responseHandler ) );
	}

	/// <summary>
	/// Shares the plain GET coroutine with byte downloads, so the handler receives bytes and a
	/// texture rather than parsed XML.
	/// </summary>
	public void HttpXMLRequest( string url, HttpResponseHandler responseHandler )
	{
		DebugUtils.Log( "xml request:", url );

		StartCoroutine( httpResponseBytes( url, responseHandler ) );
	}

	public void HttpDownloadBytes( string url, HttpResponseHandler responseHandler )
	{
		DebugUtils.Log( "bytes download:", url );
	
		StartCoroutine( httpResponseBytes( url, responseHandler ) );
	}

	/// <summary>
	/// Sends the built JSON plus the raw bytes as a binary form field named "bytes", then parses
	/// the reply like a standard post.
	/// </summary>
	public void HttpUploadBytes( string url, HttpBuilder builder, byte[] bytes, HttpResponseHandler responseHandler )
	{
		DebugUtils.Log( "bytes upload:", url );

		string strbuilder = builder.build();

		WWWForm form = new WWWForm();
		form.AddField( "api", strbuilder );
		form.AddBinaryData( "bytes", bytes );

		StartCoroutine( httpStandardText( url, form, responseHandler ) );
	}

    /// <summary>
    /// 加载标准协议返回的数据
    /// </summary>
    /// <param name="url">加载地址</param>
    /// <param name="form">加载参数</param>
    /// <param name="responseHandler">加载完毕后处理回调</param>
    IEnumerator httpStandardText(string url, WWWForm form, HttpResponseHandler responseHandler)
    {
        // Supplying a form makes WWW send a POST.
        WWW www = new WWW(url, form);
        yield return www;

        if (string.IsNullOrEmpty(www.error))
        {
            HttpParser parser = new HttpParser();
			DebugUtils.Log( "response text:", www.text );
            ParseCode code = parser.Parse(www.text);			
			switch (code)
            {
                case ParseCode.DataSuccess:
                    // With no handler, the inner flag check below is skipped as well.
                    if (responseHandler != null)
                    {
                        responseHandler(parser);
                        // Runs after the handler, so the handler has already used the data even
                        // when the inner flag reports an error.
                        onSuccDataError(parser);
                    }
                    break;

                case ParseCode.DataError:
                    DebugUtils.LogError(url, code.ToString());
					// The URL is the event data, which LoaderManager reads to decide on a login
					// retry.
					_message.Boardcast(ParseError, url);
                    onDataError(parser.Flag);
                    break;

                // An empty reply is only logged, and the handler is not called.
                case ParseCode.DataNothing:
                    DebugUtils.Log(url, code.ToString());
                    break;
            }
        }
        else
        {
            DebugUtils.LogError(url, www.error );
            _message.Boardcast(HttpError, url);
        }
    }
	
    /// <summary>
    /// 加载非标准协议返回的数据
    /// </summary>
    /// <param name="url">加载地址</param>
    /// <param name="form">加载参数</param>
    /// <param name="responseHandler">加载完毕后处理回调</param>
    IEnumerator httpNonstandardText(string url, WWWForm form, HttpResponseHandler responseHandler)
    {
        WWW www = new WWW(url, form);
        yield return www;

        if (string.IsNullOrEmpty(www.error))
        {
            DebugUtils.Log("http response:", www.text);

            Dictionary<string, object> data = JSONFXControl.getJsonDict(www.text);
            HttpParser parser = new HttpParser();
            // The whole reply becomes Success, and Flag and the time fields stay at their
            // defaults.
            parser.Success = data;
            if (responseHandler != null)
            {
                responseHandler(parser);
            }
        }
        else
        {
            DebugUtils.LogError(url, www.error);
            _message.Boardcast(HttpError, url);
        }
    }

    /// <summary>
    /// 加载二进制数据
    /// </summary>
    /// <param name="url">加载地址</param>
    /// <param name="responseHandler">加载完毕后处理回调</param>
    IEnumerator httpResponseBytes(string url, HttpResponseHandler responseHandler)
    {
        // A WWW built without a form sends a GET.
        WWW www = new WWW(url);
        yield return www;

        if (string.IsNullOrEmpty(www.error))
        {
            DebugUtils.Log("bytes response:", www.size);

            HttpParser parser = new HttpParser();
            parser.bytes = www.bytes;
            // The texture is read for every download, whatever the content.
            parser.texture = www.texture;
            if (responseHandler != null)
            {
                responseHandler(parser);
            }
        }
        else
        {
            // Failures here are only logged: nothing is broadcast and the handler is not called.
            DebugUtils.Log(url, www.error);
		}
    }

    /// <summary>
    /// 加载AssetBundle资源包
    /// </summary>
    /// <param name="url">地址</param>
    /// <param name="responseHandler">加载后的处理函数</param>
    public void HttpAssetBundle(string url, int version, HttpResponseHandler responseHandler)
    {
        DebugUtils.Log("assetbundle url:", url, version.ToString());

        StartCoroutine(loadAssetBundle(url, version, responseHandler));
    }

    IEnumerator loadAssetBundle(string url, int version, HttpResponseHandler responseHandler)
    {
        // Unity reuses a bundle already cached under this URL and version, and downloads it
        // otherwise.
        WWW www = WWW.LoadFromCacheOrDownload(url, version);
        yield return www;

        if (string.IsNullOrEmpty(www.error))
        {
            DebugUtils.Log("assetbundle load:", www.assetBundle != null);

            HttpParser parser = new HttpParser();
            parser.assets = www.assetBundle;

            if (responseHandler != null)
            {
                responseHandler(parser);
            }
        }
        else
        {
            DebugUtils.Log(url, www.error);
        }
    }

    /// <summary>
    /// Shows the outer reply flag as a PHP error code, with empty callbacks for both buttons.
    /// </summary>
    void onDataError(int errCode)
    {
        ErrorManager.showErrorCode(errCode, () => { }, () => { }, ErrorManager.ERROR_PLACE.PHP);
    }
    void onSuccDataError(HttpParser parser )
    {
        // A missing inner "flag" counts as 1, so nothing is shown. An inner flag of -2 shows error
        // code -2.
        int dataErrorFlag = parser.Success.ContainsKey("flag") ? Convert.ToInt32(parser.Success["flag"]) : 1;
        if (dataErrorFlag != 1)
        {
            ErrorManager.showErrorCode(dataErrorFlag, () => { }, () => { }, ErrorManager.ERROR_PLACE.PHP);
        }
    }
}
