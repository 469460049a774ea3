/*
 * Gives the attached renderer a background material, reusing the saved index while the stored
 * Level is unchanged and picking a new random one once Level has moved on.
 */
using UnityEngine;

public class BackgroundTex : MonoBehaviour
{
    public Material[] materialsBG;
    int countBG;
    int randomColor;
    private int BGLevel, newlevel, CurrentLevel;
    void Start()
    {
        BGLevel = PlayerPrefs.GetInt("BGLevel", 0);
        CurrentLevel = PlayerPrefs.GetInt("Level", 0);
        if (BGLevel == CurrentLevel)
        {
            //Give Same BG if level incomplete
            randomColor = PlayerPrefs.GetInt("Background", 0);
            GetComponent<Renderer>().material = materialsBG[randomColor];
        }
        else
        {
            //Give new BG if next palyer level
            ChangeBackground();
        }
        
    }


    public void ChangeBackground()
    {
        countBG = materialsBG.Length;
        // The int overload of Random.Range excludes the upper bound, so with 4 materials the index
        // is 0 to 3.
        randomColor = Random.Range(0, countBG);
        GetComponent<Renderer>().material = materialsBG[randomColor];
        PlayerPrefs.SetInt("Background", randomColor);
        // Tags the pick with the current Level so Start can compare against it.
        PlayerPrefs.SetInt("BGLevel", PlayerPrefs.GetInt("Level", 0));
    }
    void Update()
    {
    }
}
