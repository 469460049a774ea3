using UnityEngine;

/// <summary>
/// Sits over the level's rocks and picks how many of them the level has. Awake sets RandomRock
/// before any Start reads it.
/// </summary>
public class SpawnNumber : MonoBehaviour
{
    public static int RandomRock;
    public int minRock, maxRock;
    void Awake()
    {
        // maxRock is included.
        RandomRock = Random.Range(minRock, maxRock + 1);
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(i < RandomRock);
        }
    }
}
