/*
 * Configures the shared scene for the level held in the static levelNo. Awake moves the target,
 * activates and reparents that level's pickable object, points the ScaryNeighbor at the player and
 * places it. Start then positions and rotates the player and clears the game-over flag.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour
{
    public static int levelNo;

    public GameObject target;
    public Transform [] targetPos;
    public GameObject parentObj;
    public GameObject[] pickAbleObj;
    public GameObject [] playerPos;
    public GameObject player;
    public GameObject enemy;
    public Transform [] waypoints;
    public Transform [] enemyPos;

    public Item[] itemsToDrop;

	// Use this for initialization
	void Awake ()
    {
        target.transform.localPosition = targetPos[levelNo].transform.localPosition;
        pickAbleObj[levelNo].SetActive(true);
        pickAbleObj[levelNo].transform.parent = parentObj.transform;
        enemy.GetComponent<ScaryNeighbor>().target = player.transform;
        enemy.transform.position = enemyPos[levelNo].position;

        // waypoints holds two entries per level, so level 2 gives the neighbor indices 4 and 5.
        enemy.GetComponent<ScaryNeighbor>().waypoints[0] = waypoints[levelNo * 2];
        enemy.GetComponent<ScaryNeighbor>().waypoints[1] = waypoints[(levelNo * 2) + 1];
    }

    void Start()
    {
        player.transform.position = playerPos[levelNo].transform.position;
        player.transform.rotation = playerPos[levelNo].transform.rotation;
        UIManager.gameOver = false;
    }

    void Update()
    {
    }
}
