using UnityEngine;

public class Service : MonoBehaviour
{
    /// <summary>
    /// Asks the current Android activity, which must define show_Video_Ad, for a rewarded video.
    /// </summary>
    public void CallVideo(int type, int id)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("show_Video_Ad", type, id);
    }
}
