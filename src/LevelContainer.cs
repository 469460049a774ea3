/*
 * Holds an inspector-set container object; Start is empty.
 */
using UnityEngine;
public class LevelContainer : MonoBehaviour
{
   
    int firstTimeLevel;
    public GameObject container;
   
    void Start()
    {
        
    }
}
