/*
 * Drives the climbing character. Each frame a ray is cast downward from whichever hand is active.
 * A tap or Space while that ray hits a "ball" collider reparents the body to it, shows its crack,
 * swaps the sprite and switches hands. A tap while the ray hits the "plane" starts GameOver
 * instead, and the body then drifts toward Land's z position. Each grab raises ScoreCount and the
 * level bar, and when the count equals TotalRocksSpawn, GameWin raises the saved Level. Both
 * endings show a menu and call CallShowAds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CharcterControl : MonoBehaviour
{
    RaycastHit hit;
    Ray ray;
    public GameObject RightHand;
    public GameObject LeftHand;
    public GameObject RightHandP;
    public GameObject LeftHandP;
    public GameObject GameOverMenu;
    public GameObject GameWinMenu;
    public GameObject Land;
    public GameObject ParentBody;
    public AudioClip DieSound;
    public AudioClip StartSound;
    public Sprite[] spriteChar;
    public Sprite[] spriteChar2;
    /// <summary>
    /// True while the right hand casts the grab ray; each grab flips it.
    /// </summary>
    public bool Rhand;
    public bool isDead;
    public bool isWin;
    public float ScoreCount;
    AudioSource audioContol;
    bool isGameOver = false;
    public GameObject container;
    /// <summary>
    /// Static, so it is shared by every instance; Start sets it again each time.
    /// </summary>
    public static float TotalRocksSpawn;
    public UnityEngine.UI.Slider LevelBar;
    public GameObject rewardSkin01;
    public GameObject rewardSkin02;
    void Start()
    {
        // Only a VideoAppear value of 1 shows both reward skin objects.
        if (GlobalValue.VideoAppear==1)
        {
            rewardSkin01.SetActive(true);
            rewardSkin02.SetActive(true);
        }
        else
        {
            rewardSkin01.SetActive(false);
            rewardSkin02.SetActive(false);
        }
        Rhand = true;
        ScoreCount = 0;
        isDead = false;
        isWin = false;
        GameOverMenu.SetActive(false);
        GameWinMenu.SetActive(false);
        audioContol = GameObject.Find("AudioControl").GetComponent<AudioSource>();
        audioContol.PlayOneShot(StartSound);
        // Example: a RandomRock of 11 gives 10, so ten grabs win the level.
        TotalRocksSpawn = SpawnNumber.RandomRock - 1;
        LevelBar.value = 0;
        // Copies the chosen character's sprite pair into slots 0 and 1, so player n uses
        // spriteChar2 entries 2n and 2n+1. A CurrentPlayer outside 0 to 3 leaves spriteChar as set
        // in the inspector.
        switch (PlayerPrefs.GetInt("CurrentPlayer", 0))
        {
            case 0:
                spriteChar[0] = spriteChar2[0];
                spriteChar[1] = spriteChar2[1];

                break;

            case 1:
                spriteChar[0] = spriteChar2[2];
                spriteChar[1] = spriteChar2[3];
                break;
            case 2:
                spriteChar[0] = spriteChar2[4];
                spriteChar[1] = spriteChar2[5];
                break;
            case 3:
                spriteChar[0] = spriteChar2[6];
                spriteChar[1] = spriteChar2[7];
                break;
        }

    }

    // Update is called once per frame
    void Update()
    {
        if (isWin)
            return;
        //Grab of player
        Vector3 direction = transform.TransformDirection(Vector3.down);

        //Touch to Change Hand

        if (Rhand == true && !isDead)
        {
            // Physics.Raycast on a Ray uses only its direction, so the factor 50 does not limit
            // the distance; the cast has no length limit.
            ray = new Ray(RightHand.transform.position, direction * 50);
            Debug.DrawRay(RightHand.transform.position, direction * 50, Color.green);

            if (Physics.Raycast(ray, out hit))
            {
                if (hit.collider.gameObject.CompareTag("ball"))
                {
                    if (Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.Mouse0))
                    {
                        // Reparenting makes the body move with the grabbed object. The lookup
                        // expects the ball collider's parent to have a child named crack.
                        ParentBody.transform.SetParent(hit.collider.gameObject.transform);

                        Transform crack = hit.collider.gameObject.transform.parent.Find("crack");
                        crack.gameObject.SetActive(true);

                        RightHandP.SetActive(true);
                        LeftHandP.SetActive(false);
                        // After a right-hand grab the left hand takes over and sprite 1 is shown;
                        // the left branch mirrors this with sprite 0.
                        ParentBody.GetComponent<SpriteRenderer>().sprite = spriteChar[1];
                        Rhand = false;
                        ScoreCountMethod();
                    }
                }
                if (hit.collider.gameObject.CompareTag("plane"))
                {
                    if (Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.Mouse0))
                    {
                        // isGameOver stops GameOver from starting twice. isDead is set before the
                        // coroutine's first wait, so both hand branches stop at once.
                        if (!isGameOver)
                        {
                            StartCoroutine(GameOver());
                            isGameOver = true;
                            ParentBody.transform.parent = null;
                        }
                    }
                }
            }
        }
        else if (Rhand == false && !isDead)
        {
            ray = new Ray(LeftHand.transform.position, direction * 50);
            Debug.DrawRay(LeftHand.transform.position, direction * 50, Color.red);

            if (Physics.Raycast(ray, out hit))
            {
                if (hit.collider.gameObject.CompareTag("ball"))
                {
                    if (Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.Mouse0))
                    {
                        ParentBody.transform.SetParent(hit.collider.gameObject.transform);

                        Transform crack = hit.collider.gameObject.transform.parent.Find("crack");
                        crack.gameObject.SetActive(true);


                        LeftHandP.SetActive(true);
                        RightHandP.SetActive(false);
                        ParentBody.GetComponent<SpriteRenderer>().sprite = spriteChar[0];
                        Rhand = true;
                        ScoreCountMethod();
                    }
                }
                if (hit.collider.gameObject.CompareTag("plane"))
                {
                    if (Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.Mouse0))
                    {
                        if (!isGameOver)
                        {
                            StartCoroutine(GameOver());
                            isGameOver = true;
                            ParentBody.transform.parent = null;
                        }
                    }
                }
            }
        }

        // Both sides hold whole numbers, so the float comparison is exact. Resetting ScoreCount
        // and the early return on isWin keep GameWin from starting again.
        if (ScoreCount == TotalRocksSpawn)
        {
            StartCoroutine(GameWin());
            ScoreCount = 0;
        }

        //Gravity
        if (isDead)
        {
            // Each frame the body covers 4% of the remaining gap to Land's z, so it slows as it
            // nears that value without reaching it; x and y are unchanged.
            ParentBody.transform.parent = null;
            Vector3 newPos = new Vector3(ParentBody.transform.position.x, ParentBody.transform.position.y, Land.transform.position.z);
            ParentBody.transform.position = Vector3.Lerp(ParentBody.transform.position, newPos, 0.04f);
        }
    }

    IEnumerator GameWin()
    {
        isWin = true;
        //-------Move to next level

        PlayerPrefs.SetInt("Level", PlayerPrefs.GetInt("Level", 0) + 1);

        yield return new WaitForSeconds(1f);

        GameWinMenu.SetActive(true);
        CallShowAds();
    
    }

    IEnumerator GameOver()
    {
        isDead = true;
        audioContol.Stop();
        audioContol.PlayOneShot(DieSound);
        yield return new WaitForSeconds(0.2f);
        GameOverMenu.SetActive(true);

        CallShowAds();
    }

    public void ScoreCountMethod()
    {

        ScoreCount++;
        // Gives a percentage, which assumes a slider range of 0 to 100; for example, 3 of 10 grabs
        // gives 30. A TotalRocksSpawn of 0 yields infinity, not an error.
        LevelBar.value = (ScoreCount / TotalRocksSpawn) * 100;
    }

    public void CallShowAds()
    {
        // Gets the running Unity Android activity and calls its Java method show_Inter_Ad with no
        // arguments.
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("show_Inter_Ad");
    }
}
