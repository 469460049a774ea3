using UnityEngine;

public class SpriteManager : MonoBehaviour
{
    public Sprite[] spriteGroup;
    public SpriteRenderer spriterd;
    // Start is called before the first frame update
    void Start()
    {
        // CurrentPlayer must be a valid index into spriteGroup. With no saved value, skin 0 is
        // shown.
        spriterd.sprite = spriteGroup[PlayerPrefs.GetInt("CurrentPlayer", 0)];
    }


   
}
