/*
 * Spawns bugs from StartGame onward. After a four-second delay, each call places two copies of the
 * first enemy prefab at random points inside randomly chosen edge boxes, aims them at the core,
 * and reschedules itself with a slowly shrinking interval. RandomSpawnPOS is a shared marker that
 * is moved before each spawn and used as the spawn parent.
 */
using UnityEngine;

public class EnemySpawningLogic : MonoBehaviour
{
    public GameObject[] EnemyList;
    [Space(10)]
    public Transform RandomSpawnPOS;
    public GameObject Core;
    [Space(10)]
    public Collider SpawningBoxLeft, SpawningBoxRight, SpawningBoxUp, SpawningBoxDown;
    public float Spawnrate = 7f;


    // Start is called before the first frame update
    void Start()
    {
        // The marker is placed in the left box so it has a position inside a spawn area before the
        // first spawn.
        RandomSpawnPOS.position = RandomPointInBounds(SpawningBoxLeft.GetComponent<BoxCollider>().bounds);
    }

    public void StartGame()
    {
        Invoke("SpawnARandomEnemy", 4f);
    }

    [ContextMenu("Debug - Spawn a random Enemy")]
    void SpawnARandomEnemy()
    {
        int Dir1 = 0;
        // The integer Range excludes its upper bound, so Dir1 is 1 to 4 and one of the four boxes
        // is always picked.
        Dir1 = Random.Range(1, 5);
        switch (Dir1)
        {
            default:
                break;
            case 1:
                RandomSpawnPOS.position = RandomPointInBounds(SpawningBoxLeft.GetComponent<BoxCollider>().bounds);
                break;
            case 2:
                RandomSpawnPOS.position = RandomPointInBounds(SpawningBoxRight.GetComponent<BoxCollider>().bounds);
                break;
            case 3:
                RandomSpawnPOS.position = RandomPointInBounds(SpawningBoxUp.GetComponent<BoxCollider>().bounds);
                break;
            case 4:
                RandomSpawnPOS.position = RandomPointInBounds(SpawningBoxDown.GetComponent<BoxCollider>().bounds);
                break;
        }

        // The bug is created under the marker, then unparented so later moves of the marker don't
        // carry it along, and its local scale is set to 1.
        GameObject currentbug = Instantiate(EnemyList[0], RandomSpawnPOS);
        currentbug.GetComponent<EnemyBugLogic>().CoreTarget = Core;
        currentbug.transform.parent = null;
        currentbug.transform.localScale = new Vector3(1, 1, 1);


        Dir1 = Random.Range(1, 5);
        switch (Dir1)
        {
            default:
                break;
            case 1:
                RandomSpawnPOS.position = RandomPointInBounds(SpawningBoxLeft.GetComponent<BoxCollider>().bounds);
                break;
            case 2:
                RandomSpawnPOS.position = RandomPointInBounds(SpawningBoxRight.GetComponent<BoxCollider>().bounds);
                break;
            case 3:
                RandomSpawnPOS.position = RandomPointInBounds(SpawningBoxUp.GetComponent<BoxCollider>().bounds);
                break;
            case 4:
                RandomSpawnPOS.position = RandomPointInBounds(SpawningBoxDown.GetComponent<BoxCollider>().bounds);
                break;
        }

        currentbug = Instantiate(EnemyList[0], RandomSpawnPOS);
        currentbug.GetComponent<EnemyBugLogic>().CoreTarget = Core;
        currentbug.transform.parent = null;
        currentbug.transform.localScale = new Vector3(1, 1, 1);

        // The delay drops by 0.02 seconds per call while it is above 1, so starting from 7 it
        // takes about 300 calls to reach the 1-second floor.
        if (Spawnrate > 1){
            Spawnrate -= 0.02f;
        }
        
        Invoke("SpawnARandomEnemy", Spawnrate);
    }

    public static Vector3 RandomPointInBounds(Bounds bounds)
    {
        return new Vector3(
            Random.Range(bounds.min.x, bounds.max.x),
            Random.Range(bounds.min.y, bounds.max.y),
            Random.Range(bounds.min.z, bounds.max.z)
        );
    }
}
