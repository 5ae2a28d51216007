/*
 * Holds a wire's health and its two linked nodes. Bites lower health until a hit exceeds what is
 * left, which unlinks the nodes from each other, pulses the core and destroys the wire. A power
 * surge flags the wire for half a second and spawns an effect at its midpoint, and the fibre-optic
 * upgrade raises health and widens the line.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Wire : MonoBehaviour
{
    public List<GameObject> connectedNodes = new List<GameObject>();
    public GameObject core;
    public bool powerSurgeOn;
    public GameObject elecPrefab;
    public bool fibreOptic = false;
    public Material wireMat;
    public Material fibreMat;
    public int health = 100;
    public LineRenderer highlight;
    public bool hasCollider;

    void Start()
    {
        core = GameObject.FindGameObjectWithTag("Core");
        // hasCollider stops a second collider from being spawned for a wire that already has one.
        if (connectedNodes.Count > 1 && !hasCollider)
        {
            GameManager.instance.SpawnCollider(gameObject);
            hasCollider = true;
        }
    }

    public void TakeDamage(int damage)
    {
        // Health can reach exactly 0 and the wire stays. Only a hit larger than the remaining
        // health removes it.
        if (health >= damage)
        {
            health -= damage;
        }
        else
        {
            RemoveWire();
        }
    }

    public void RemoveWire()
    {
        //remove the 2 nodes connected to the wire so bugs can't go down the current
        if (connectedNodes.Count > 1)
        {
            connectedNodes[0].GetComponent<Node>().connectedNodes.Remove((connectedNodes[1].GetComponent<Node>()));
            connectedNodes[1].GetComponent<Node>().connectedNodes.Remove((connectedNodes[0].GetComponent<Node>()));
        }
        core.GetComponent<Node>().Pulse();
        Destroy(gameObject); //remove the wire
    }

    public void PowerSurge()
    {
        StartCoroutine("SurgeOnOff");
        LineRenderer line = GetComponent<LineRenderer>();
        // This is the midpoint of the line's first two points with z forced to 0, so ends at (0,0)
        // and (2,4) give (1,2,0).
        Vector3 position = new Vector3((line.GetPosition(0).x + line.GetPosition(1).x) / 2, (line.GetPosition(0).y + line.GetPosition(1).y) / 2, 0);
        Instantiate(elecPrefab, position, transform.rotation);
    }

    IEnumerator SurgeOnOff()
    {
        powerSurgeOn = true;
        yield return new WaitForSeconds(0.5f);
        powerSurgeOn = false;
    }

    public void FibreOptic()
    {
        //change the material of the wire and increase its width to show it has been upgraded
        GetComponent<LineRenderer>().material = fibreMat;
        GetComponent<LineRenderer>().SetWidth(0.2f, 0.2f);
        // At 200 health, ten 20-point bites bring the wire to 0.
        health = 200;
        highlight.startWidth = 0.3f;
        highlight.endWidth = 0.3f;
        fibreOptic = true;
    }

    public void SetupHighlight(Vector3 first, Vector3 second)
    {
        highlight.SetPosition(0, first);
        highlight.SetPosition(1, second);
    }
}
