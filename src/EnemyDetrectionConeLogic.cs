using UnityEngine;

public class EnemyDetrectionConeLogic : MonoBehaviour
{
    public EnemyBugLogic ParentBug_EBL;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {

        if (collision.gameObject.CompareTag("Wire"))
        {
            Debug.Log("Wire Hit");
            // Wire colliders sit on a child object; its parent carries the Wire component and is
            // passed as the wire info.
            ParentBug_EBL.HitWire(collision.gameObject, collision.gameObject.transform.parent.gameObject);
        }
        else if (collision.gameObject.CompareTag("Core"))
        {
            ParentBug_EBL.HitCore(collision.gameObject);
            Debug.Log("Core Hit");
        }
    }
}
