// Stand-in for UniWebView 2.x (a native web view): no network, a load completes locally on the next frame.
using System.Collections;
using UnityEngine;

public class UniWebViewEdgeInsets
{
	public int top, left, bottom, right;

	public UniWebViewEdgeInsets(int aTop, int aLeft, int aBottom, int aRight)
	{
		top = aTop; left = aLeft; bottom = aBottom; right = aRight;
	}
}

public struct UniWebViewMessage
{
	public string rawMessage { get; private set; }
	public string path { get; private set; }

	// "uniwebview://close?x=1" has the path "close".
	public UniWebViewMessage(string rawMessage) : this()
	{
		this.rawMessage = rawMessage;
		int s = rawMessage.IndexOf("://");
		string rest = s >= 0 ? rawMessage.Substring(s + 3) : rawMessage;
		int q = rest.IndexOf('?');
		path = System.Uri.UnescapeDataString(q >= 0 ? rest.Substring(0, q) : rest);
	}
}

public class UniWebView : MonoBehaviour
{
	public delegate void LoadCompleteDelegate(UniWebView webView, bool success, string errorMessage);
	public delegate bool WebViewShouldCloseDelegate(UniWebView webView);
	public delegate void ReceivedMessageDelegate(UniWebView webView, UniWebViewMessage message);

	public event LoadCompleteDelegate OnLoadComplete;
	public event WebViewShouldCloseDelegate OnWebViewShouldClose;
	public event ReceivedMessageDelegate OnReceivedMessage;

	public string url;
	public UniWebViewEdgeInsets insets = new UniWebViewEdgeInsets(0, 0, 0, 0);

	public void Load(string aUrl)
	{
		url = aUrl;
		Debug.Log("[webview] load " + url);
		StartCoroutine(CompleteLoad());
	}

	private IEnumerator CompleteLoad()
	{
		yield return null;
		// Every load reports success here, whereas UniWebView reports false with an error message
		// when a page fails to load.
		if (OnLoadComplete != null) OnLoadComplete(this, true, null);
	}

	public void Show()
	{
		Debug.Log("[webview] shown " + url);
	}

	public void Hide()
	{
		Debug.Log("[webview] hidden");
	}

	// Host side: the page sends a message, e.g. "uniwebview://close".
	public void HostSendMessage(string messageUrl)
	{
		Debug.Log("[webview] message " + messageUrl);
		if (OnReceivedMessage != null) OnReceivedMessage(this, new UniWebViewMessage(messageUrl));
	}

	// Host side: the user presses back; closes and destroys the view when the game agrees.
	public void HostRequestClose()
	{
		bool close = OnWebViewShouldClose == null || OnWebViewShouldClose(this);
		if (!close) return;
		Debug.Log("[webview] closed");
		Destroy(this);
	}
}
