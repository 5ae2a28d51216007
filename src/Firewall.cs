/*
 * Creates a wall of fire that shows its sprites and turns on its collider after 0.1 seconds. It
 * stays for five seconds, then calls Spawn on each fire and destroys itself. Every frame it turns
 * about z toward the object tagged Core.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Firewall : MonoBehaviour
{
    GameObject core;
    [SerializeField] public GameObject[] fires;

    // Start is called before the first frame update
    void Start()
    {
        // Update reads core every frame, so an object tagged Core must exist when this starts.
        core = GameObject.FindGameObjectWithTag("Core");
        StartCoroutine("Appear");
    }

    IEnumerator Appear()
    {
        yield return new WaitForSeconds(0.1f);
        for (int i = 0; i < fires.Length; i++)
        {
            fires[i].GetComponent<SpriteRenderer>().enabled = true;
        }
        GetComponent<BoxCollider2D>().enabled = true;
        StartCoroutine("End");
    }

    IEnumerator End()
    {
        yield return new WaitForSeconds(5);
        for (int i = 0; i < fires.Length; i++)
        {
            fires[i].GetComponent<SpawnFirePoof>().Spawn();
        }
        Destroy(gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        Quaternion targetRotation = Quaternion.LookRotation(core.transform.position - transform.position, transform.TransformDirection(Vector3.up));
        transform.rotation = new Quaternion(0, 0, targetRotation.z, targetRotation.w);
    }
}
