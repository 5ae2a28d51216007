using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A server or the core in the connection graph. It holds the health and the income tier nodeRef.
/// </summary>
public class Node : MonoBehaviour
{
    //list of node connection
    public List<Node> connectedNodes = new List<Node>();
    private GameObject core;
    public Data data;
    public GameObject[] nodes;

    //data
    public bool connectedToCore = false;
    public enum NodeType
    {
        Core,
        Server
    }
    //telling the system if the node is a core node or a server node
    public NodeType nodeType = NodeType.Core;
    public int health = 100;

    //position stuff
    private float distFromCore;
    public int nodeRef;
    public GameObject disconnect;

    public GameObject GameOverGroup;
    private void Start()
    {
        // timeScale is global and survives scene loads, so this clears the 0 that game over sets.
        Time.timeScale = 1f;
        core = GameObject.FindGameObjectWithTag("Core");
        // Tiers by distance: under 3 gives 0, 3 to 6 gives 1, 6 to 9 gives 2, 9 to 12 gives 3,
        // over 12 gives 4. For example, 7.5 gives nodeRef 2. Exactly 3, 6, 9 or 12 matches no
        // branch and leaves nodeRef and the sprite unchanged.
        distFromCore = Vector2.Distance(core.transform.position, transform.position);   //finding the distance from the core node and the node that it is refrencing to

        //telling each node what our node colour will be based on the distance away from the core node that each respective node is, with the core node being black for each
        if(distFromCore < 3 && nodeType != NodeType.Core)
        {
            gameObject.GetComponent<SpriteRenderer>().sprite = data.shopItems[0].art[0];
            nodeRef = 0;
        }
        else if(distFromCore > 3 && distFromCore < 6)
        {
            gameObject.GetComponent<SpriteRenderer>().sprite = data.shopItems[0].art[1];
            nodeRef = 1;
        }
        else if(distFromCore > 6 && distFromCore < 9)
        {
            gameObject.GetComponent<SpriteRenderer>().sprite = data.shopItems[0].art[2];
            nodeRef = 2;
        }
        else if(distFromCore > 9 && distFromCore < 12)
        {
            gameObject.GetComponent<SpriteRenderer>().sprite = data.shopItems[0].art[3];
            nodeRef = 3;
        }
        else if(distFromCore > 12)
        {
            gameObject.GetComponent<SpriteRenderer>().sprite = data.shopItems[0].art[4];   
            nodeRef = 4;
        }

        if(nodeType == NodeType.Core)
        {
            Pulse();
        }
    }

    private void Update()
    {
        if(Input.GetKeyUp(KeyCode.J))
        {
            TakeDamage(10);
        }
    }

    //pulse which refreshes all connection between nodes and the core, recursively calls itself
    public void Pulse()
    {
        // The core first marks every Node-tagged object disconnected, then floods out through its
        // links. Nodes that are not reached stay disconnected.
        if(nodeType == NodeType.Core)
        {
            nodes = GameObject.FindGameObjectsWithTag("Node");
            foreach(GameObject node in nodes)
            {
                node.GetComponent<Node>().Disconnect();
            }
            for(int i = 0; i < connectedNodes.Count; i ++)
            {
                connectedNodes[i].Pulse();
            }
        }
        else
        {
            // Skipping nodes that are already connected stops the recursion from looping round
            // cycles.
            if(connectedToCore == false)
            {
                connectedToCore = true;
                disconnect.SetActive(false);
                for(int i = 0; i < connectedNodes.Count; i ++)
                {
                    // Neighbours tagged Core are skipped so the flood never restarts at the core.
                    if(connectedNodes[i].tag != "Core")
                    {
                        connectedNodes[i].Pulse();
                    }
                }
            }
        }
    }

    //disconnect symbol logic
    public void Disconnect()
    {
        connectedToCore = false;
        StartCoroutine("DisconnectSymbol");
    }

    //symbol that appears showing that a wire is disconnected
    IEnumerator DisconnectSymbol()
    {
        // The delay lets a pulse in the same frame reconnect the node first, so only unreached
        // nodes show the symbol.
        yield return new WaitForSeconds(0.1f);
        if(connectedToCore == false)
        {
            disconnect.SetActive(true);
        }
    }

    //taking damage logic
    public void TakeDamage(int damage)
    {
        // Damage equal to or above health ends the game: health 10 hit for 10 drops to 0.
        if(health > damage)
        {
            health -= damage;
        }
        else
        {
            health = 0;
            //end game

            Time.timeScale = 0f;
            GameOverMenuController.instance.UpdateText();
            GameOverGroup.SetActive(true);

        }
    }
}
