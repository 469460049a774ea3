/*
 * Handles the menu buttons. It shows the saved level and the next one, loads scenes by name and
 * opens the configured rate and more-games URLs. It also shares ShareText through an Android send
 * intent and asks Service for a reward video.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class MainMenuController : MonoBehaviour
{
    public string RateUsUrl;
    public string MoreGameUrl;
    public string ShareText;
    public Text levelText, nextLevel;
    public Service service;
    void Start()
    {
        int CurrentLevelPlayer = PlayerPrefs.GetInt("Level", 0);
        // With no saved Level, the labels show 0 and 1.
        levelText.text = CurrentLevelPlayer.ToString();
        nextLevel.text = (CurrentLevelPlayer + 1).ToString();

    }
    public void RewardSkin()
    {
        service.CallVideo(1,2);
    }

    public void StartGame(string sceneLoad)
    {
        
        SceneManager.LoadScene(sceneLoad);
    }

    public void ShareGame()
    {
        // Builds an ACTION_SEND intent of type text/plain carrying ShareText, then has the current
        // Unity activity start it.
        AndroidJavaObject intent = new AndroidJavaObject("android.content.Intent", "android.intent.action.SEND");
        intent.Call<AndroidJavaObject>("setType", "text/plain");
        intent.Call<AndroidJavaObject>("putExtra", "android.intent.extra.TEXT", ShareText);
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("startActivity", intent);
    }
    public void Quit()
    {
        Application.Quit();
    }
    public void RateUs()
    {
        Application.OpenURL(RateUsUrl);
    }
    public void MoreGames()
    {
        Application.OpenURL(MoreGameUrl);
    }
    public void NextLevel()
    {
        // Leads to the character selection scene rather than straight into a level.
        SceneManager.LoadScene("Character Select");
    }
    public void OnBackJMenu()
    {
        SceneManager.LoadScene("JMenu");
    }
    public void OnBackBtnClick()
    {
        SceneManager.LoadScene("Main");
    }
}
