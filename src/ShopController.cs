/*
 * Runs the character shop. Start shows or hides the reward-skin object according to
 * GlobalValue.VideoAppear, hides the popup, writes the saved Level into the label and calls
 * Unlock. Unlock stores 1 under Player1 to Player4 and gives each button its skin sprite. Activate
 * previews the chosen skin. If that character's key is 1, it saves the choice as CurrentPlayer,
 * which the game scripts read to pick sprites; otherwise it shows a locked popup.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ShopController : MonoBehaviour
{
    public Sprite[] playerSkin;
    public Image CharSkin;
    public Image[] CharButton;
    public Sprite[] buttonSkin;
    public GameObject PopUpBuy;
    public Text PopUpText;
    int Level;
    public Text UiText;
    public GameObject rewardSkin;
    // Start is called before the first frame update
    void Start()
    {
        
        if (GlobalValue.VideoAppear == 1)
        {
            rewardSkin.SetActive(true);
        }
        else
        {
            rewardSkin.SetActive(false);
        }
        PopUpBuy.SetActive(false);
        Level = PlayerPrefs.GetInt("Level", 0);
        // Uses the raw saved value, so with nothing stored the label shows 0.
        UiText.text = "关卡: "+ Level;

        Unlock();
    }

    /// <summary>
    /// num is expected to be 0 to 3, and each case checks key Player(num+1). For example, num 2
    /// checks Player3 and shows the level 45 message when that key is not 1. Any other value
    /// changes nothing.
    /// </summary>
    public void Activate(int num)
    {
        if (num == 0)
        {
            CharSkin.sprite = playerSkin[0];
            if (PlayerPrefs.GetInt("Player1", 0) == 1)
            {
                PopUpBuy.SetActive(false);
                UnlockSelected(num);
            }
            else
            {
                PopUpBuy.SetActive(true);
                PopUpText.text = "LOCKED \n Unlock at level 15";
            }
        }
        if (num == 1)
        {
            CharSkin.sprite = playerSkin[1];

            if (PlayerPrefs.GetInt("Player2", 0) == 1)
            {
                PopUpBuy.SetActive(false);
                UnlockSelected(num);
            }
            else
            {
                PopUpBuy.SetActive(true);
                PopUpText.text = "LOCKED \n Unlock at level 35";
            }
        }
        if (num == 2)
        {
            CharSkin.sprite = playerSkin[2];

            if (PlayerPrefs.GetInt("Player3", 0) == 1)
            {
                PopUpBuy.SetActive(false);
                UnlockSelected(num);
            }
            else
            {
                PopUpBuy.SetActive(true);
                PopUpText.text = "LOCKED \n Unlock at level 45";
            }
        }
        if (num == 3)
        {
            CharSkin.sprite = playerSkin[3];

            if (PlayerPrefs.GetInt("Player4", 0) == 1)
            {
                PopUpBuy.SetActive(false);
                UnlockSelected(num);
            }
            else
            {
                PopUpBuy.SetActive(true);
                PopUpText.text = "LOCKED \n Unlock at level 75";
            }
        }
    }


    /// <summary>
    /// Sets all four flags and button sprites without checking Level.
    /// </summary>
    public void Unlock()
    {
        PlayerPrefs.SetInt("Player1", 1);
        CharButton[0].sprite = buttonSkin[0];
       
        PlayerPrefs.SetInt("Player2", 1);
        CharButton[1].sprite = buttonSkin[1];

        PlayerPrefs.SetInt("Player3", 1);
        CharButton[2].sprite = buttonSkin[2];

        PlayerPrefs.SetInt("Player4", 1);
        CharButton[3].sprite = buttonSkin[3];
    }
    public void UnlockSelected(int charNum)
    {
        // Stored in PlayerPrefs, where CharcterControl's Start and SpriteManager read it.
        PlayerPrefs.SetInt("CurrentPlayer", charNum);
    }
}
