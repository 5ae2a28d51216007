using UnityEngine;

public class SpawnFirePoof : MonoBehaviour
{
    public GameObject FireDeathPoof;

    // Start is called before the first frame update
    void Start()
    {

    }

    public void Spawn()
    {
       // Spawns at this object's position, then detaches so the effect outlives and does not
       // follow this object.
       GameObject FireDeathPoofClone = Instantiate(FireDeathPoof, gameObject.transform);
       FireDeathPoofClone.transform.parent = null;
    }
}
