using UnityEngine;

public class Activation : MonoBehaviour
{
  
    public GameObject enemyPrefab;
    public GameObject environmentPrefab;
    

    void Awake()
    {
        // Created in Awake so it exists before other scripts' Start runs.
        Instantiate(environmentPrefab);
    }
    // Use this for initialization
    void Start()
    {
        
        
    }

    // Update is called once per frame
    void Update()
    {

    }
}
