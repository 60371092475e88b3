// Stand-in for SJ, the publisher's ad SDK (an ad service, not rebuilt here): no advert is shown,
// each call is written to the output. An advert is ready unless a test sets advertReady to false;
// a rewarded advert, when ready, succeeds at once and sends its success message to the named
// object, as the native SDK does.
using UnityEngine;

public class SJ
{
    public static readonly SJ Instance = new SJ();
    public bool advertReady = true;

    public void log(string message) => Debug.Log("SJ log: " + message);

    public bool isShowADS(string place) => advertReady;

    public void showADS(string place) => Debug.Log("SJ advert: " + place);

    public void showADS(string objectName, string method, string place)
    {
        Debug.Log("SJ rewarded advert: " + place);
        if (advertReady)
        {
            GameObject.Find(objectName).SendMessage(method, place);
        }
    }

    public void showBanner(string place) => Debug.Log("SJ banner: " + place);

    public void showToast(string text) => Debug.Log("SJ toast: " + text);

    public void exitGame(string code)
    {
        Debug.Log("SJ exitGame");
        Application.Quit();
    }
}
