using UnityEngine;

/// <summary>
/// Handles hover, buying, placing and wire building. Layer 2 is Unity's Ignore Raycast layer, so an
/// object on it is skipped by the hover raycast and by the wire linecast.
/// </summary>
public class GameManager : MonoBehaviour
{
    //singelton things
    public static GameManager instance = null;
    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        // Wires start on layer 2, so only nodes and the core answer the cursor until an upgrade is
        // held.
        FloatAllWires(true);
        AudioManager.instance.PlayMusic(AudioManager.instance.soundData.music[0].sound[0]);
        // The squashed-bug count restarts at zero each run.
        PlayerPrefs.SetInt("DeadBugs", 0);
    }

    /// <summary>
    /// These placement tests read currentOver from the previous frame, because CheckMousePos runs
    /// last. A server needs empty space, a wire a Node or Core, either upgrade a wire collider, and
    /// a firewall nothing. Each test also requires the price in the wallet.
    /// </summary>
    void Update()
    {
        //containing the logic for placement of items
        if(heldNum == 0 && Input.GetMouseButtonUp(0) && currentOver == null && (data.shopItems[heldNum].price <= Store.instance.wallet))
        {
            PlaceItem();
        } 
        else if(heldNum == 1 && (Input.GetMouseButtonUp(0) && (currentOver == "Node" || currentOver == "Core")) && (data.shopItems[heldNum].price <= Store.instance.wallet))
        {
            // The first click also needs the price, but money is only taken when the second end is
            // placed.
            PlaceWire();
        }
        else if(heldNum == 2 && (Input.GetMouseButtonUp(0) && (currentOver == "Wire")) && (data.shopItems[heldNum].price <= Store.instance.wallet))
        {
            PlacePowerSurge();
        }
        else if(heldNum == 3 && (Input.GetMouseButtonUp(0) && (currentOver == "Wire")) && (data.shopItems[heldNum].price <= Store.instance.wallet))
        {
            PlaceFibreOptic();
        }
        else if(heldNum == 4 && (Input.GetMouseButtonUp(0) && (data.shopItems[heldNum].price <= Store.instance.wallet)))
        {
            PlaceFireWall();
        }

        //while the player is dragging the line it follows the mouse
        if(tempWire != null && mouseHold == true)
        {
            tempWire.GetComponent<LineRenderer>().SetPosition(1, mousePos);
        }

        //right clicking cancels the players held action
        if(Input.GetMouseButtonUp(1))
        {
            CancelPlacement();
        }

        //pausing
        if(Input.GetKeyUp(KeyCode.Escape))
        {
            pauseMenu.SetActive(true);
            AudioManager.instance.PlaySoundRandomPitch(AudioManager.instance.soundData.UISounds[0].sound[0]);
            // timeScale 0 halts FixedUpdate, physics and WaitForSeconds coroutines, including
            // income. Update still runs.
            Time.timeScale = 0f;
        }

        //checking the players mouse position, so that we can make sure that our mouse is over something, and so that it spawns in the correct position
        CheckMousePos();
    }

    //refenced to other scripts
    public GameObject core;
    public Data data;

    //receiving the current mouse position for placing things and other functionality
    public Camera cam;
    public Vector2 mousePos;
    public string currentOver;
    public GameObject currentOverObject;

    //placing wires is more complicated so we need some variables to store the temporary objects
    private GameObject tempWire;
    private GameObject firstNode;

    //wires and nodes found in the scene, used for highlighting and layer changes
    public GameObject[] wires;
    public GameObject[] nodes;
    public GameObject pauseMenu;

    //booleans to tell if one of the player's actions are taken or not
    public bool mouseHold = false;
    public bool firstSelected = false;

    //storing the sprite that the player is holding
    public Sprite held = null;
    public int heldNum = -1;

    public void PlaceItem()
    { 
        Instantiate(data.shopItems[heldNum].prefab, mousePos, transform.rotation);  //instantiating an item that the player has in their hand
        Store.instance.wallet -= data.shopItems[heldNum].price;                     //removing money from the player's wallet 
        // Re-pulsing from the core refreshes every node's connected state after the scene changes.
        core.GetComponent<Node>().Pulse(); 
        AudioManager.instance.PlaySoundRandomPitch(AudioManager.instance.soundData.itemSounds[0].sound[0]);

    }

    //a node store item has no logic when players hold it and click, but a wire holds the first node that it clicked on so that it can connect the two of them together
    public void PlaceWire()
    {
        // Building a wire takes two clicks. The first click stores the start node and spawns an
        // unpaid preview. The second validates the wire and pays for it. firstNode goes on layer 2
        // so that the linecast, which starts at its centre, does not report it, and so the hover
        // ray cannot pick it again as the far end.
        if(!firstSelected)
        { 
            //first selected marks the first node that the player clicks on 
            firstSelected = true;
            //first node stores that node so that it can be connected later on.
            firstNode = currentOverObject;
            //setting it to the dangle layer means that it doesn't conflict with the line renderer in the next few steps of this 
            firstNode.layer = 2;
            //tempWire is a preview of what the wire is going to be like
            tempWire = Instantiate(data.shopItems[heldNum].prefab, mousePos, transform.rotation);
            //setting one end of the temp wire to the node that the player clicked
            tempWire.GetComponent<LineRenderer>().SetPosition(0, currentOverObject.transform.position);
            AudioManager.instance.PlaySoundRandomPitch(AudioManager.instance.soundData.UISounds[0].sound[0]);
        }
        else
        {
            //checking that the wire is unblocked
            if(wireUnblocked())
            {
                //resetting that boolean
                firstSelected = false;
                //taking money
                Store.instance.wallet -= data.shopItems[heldNum].price;
                //setting the position of the wire to the node that the player wants to connect to
                tempWire.GetComponent<LineRenderer>().SetPosition(1, currentOverObject.transform.position);
                //spawning a collider and a hit box on the wire
                SpawnCollider(tempWire);
                //enables enemies to collide with the wire now that everything is complete
                tempWire.GetComponent<Wire>().hasCollider = true;
                //connecting the two nodes together
                NodeConnect();
                //sets up possible highlighting
                tempWire.GetComponent<Wire>().SetupHighlight(firstNode.transform.position, currentOverObject.transform.position);
                //resets the layer to the layer that it needed to be in the beginning so that the player can now hover over it
                firstNode.layer = 0;
                //setting those back to nothing
                firstNode = null;
                tempWire = null;
                AudioManager.instance.PlaySoundEffect(AudioManager.instance.soundData.itemSounds[0].sound[2]);

            }
        }
        
    }

    //spawns the call to the wire script for a powersurge, which is that wire's special functionality
    public void PlacePowerSurge()
    {
        // currentOverObject is the wire's collider child, so the Wire component sits on its
        // parent.
        Store.instance.wallet -= data.shopItems[heldNum].price;                     //removing money from the player's wallet 
        currentOverObject.transform.parent.gameObject.GetComponent<Wire>().PowerSurge();
        AudioManager.instance.PlaySoundEffect(AudioManager.instance.soundData.itemSounds[0].sound[1]);

    }

    //spawns the call to the wire script for a fibre, which is that wire's special functionality
    public void PlaceFibreOptic()
    {
        Store.instance.wallet -= data.shopItems[heldNum].price;                     //removing money from the player's wallet 
        currentOverObject.transform.parent.gameObject.GetComponent<Wire>().FibreOptic();
        AudioManager.instance.PlaySoundRandomPitch(AudioManager.instance.soundData.itemSounds[0].sound[0]);


    }

    //instantiating a firewall
    public void PlaceFireWall()
    {
        // A firewall needs no hover target and causes no pulse or sound.
        Instantiate(data.shopItems[heldNum].prefab, mousePos, transform.rotation);  //instantiating an item that the player has in their hand
        Store.instance.wallet -= data.shopItems[heldNum].price;                     //removing money from the player's wallet 
    }

    //checking the mouse position with a raid cast to get out the tag (so it knows what its over) and the object so that it can get the data from the object when necessary
    public void CheckMousePos()
    {
        Color rayColor = new Color(0f, 0f, 1f);     //for debugging to see
        Vector2 rayDirection = new Vector2(0f, 0f);
        mousePos = cam.ScreenToWorldPoint(Input.mousePosition);
        // A zero direction turns this into a point test at the cursor.
        RaycastHit2D ray = Physics2D.Raycast(mousePos, rayDirection);   //actual raycast
        Debug.DrawLine(mousePos, rayDirection, rayColor);
        if(ray.collider != null)
        {
            if(ray.collider.tag != null)
            { 
                // Highlights are cleared only in the else branch, when the cursor is over nothing.
                currentOver = ray.collider.tag;             //telling it what we are hovering over
                currentOverObject = ray.collider.gameObject;        
                //changing the highlights so that the player can see what they are hovering over
                if(ray.collider.tag == "Node")
                {
                    ray.collider.gameObject.GetComponent<Highlight>().EnableHighlight(true);
                }
                else if(ray.collider.tag == "Wire")
                {
                    // The collider comes from SpawnCollider, and the Highlight is on the wire
                    // object above it.
                    ray.collider.gameObject.transform.parent.gameObject.GetComponent<Highlight>().EnableHighlight(false);
                }
                
            }
        }
        else
        {
            //if none of the things are being hovered over then we make currentOver and the currentOverObject null, no tags means no hovering no actions can be taken by the player
            currentOver = null;
            currentOverObject = null;
            // Clearing goes through the WireHolder-tagged objects, which must carry a Highlight.
            wires = GameObject.FindGameObjectsWithTag("WireHolder");
            foreach(GameObject wire in wires)
            {
                wire.GetComponent<Highlight>().DisableHighlight(false);
            }
            nodes = GameObject.FindGameObjectsWithTag("Node");
            foreach(GameObject node in nodes)
            {
                node.GetComponent<Highlight>().DisableHighlight(true);
            }
        }
    }

    //another raycast which is going to determine if the wire that the player has just created is unblocked or if there is going to be confusion as to the pathway that the wire has made
    public bool wireUnblocked() 
    {
        //any positions that the wire is going to be connecting will have those positions stored in these vectors
        Vector2 pos1 = tempWire.GetComponent<LineRenderer>().GetPosition(0);
        //here pos 1 is the one that is having the raycast shot from it and pos2 is having it shot to
        Vector2 pos2 = currentOverObject.transform.position;
        bool unblocker = true;

        // Only the first collider on the line is examined. A Node or Core other than the target
        // blocks the wire, and anything else lets it through. Wires on layer 2 are never hit.
        RaycastHit2D hit = Physics2D.Linecast(pos1, pos2);      //raycast (raycast isnt effective and so we need to use the line cast which is an extension of the raycast)
        Debug.Log(hit.transform.gameObject.name);       //so that we can see what we are hitting in a moment
        //checking if the tag of the object hit is tagged node but isnt the one that the player wants to go to, if so then the wire is blocked
        if((hit.transform.gameObject.tag == "Node" || hit.transform.gameObject.tag == "Core") && hit.transform.gameObject != currentOverObject)     
        {
            unblocker = false;
        }
        else
        {
            unblocker = true;
        }

        //can we place?
        return unblocker;
    }

    //adding the nodes to each other's node lists
    public void NodeConnect()       
    {
        // Links go both ways so Pulse can spread from either end.
        firstNode.GetComponent<Node>().connectedNodes.Add(currentOverObject.GetComponent<Node>());
        currentOverObject.GetComponent<Node>().connectedNodes.Add(firstNode.GetComponent<Node>());
        tempWire.GetComponent<Wire>().connectedNodes.Add(firstNode);
        tempWire.GetComponent<Wire>().connectedNodes.Add(currentOverObject);
        // Pulsing after linking lets newly reached servers become connected and start earning.
        core.GetComponent<Node>().Pulse();
    }

    //stop placement is called when the player hits right click or changes their held item, cancels any placement of wire for that matter
    public void CancelPlacement()
    {

        // heldNum ends at -1, which matches no placement branch in Update.
        held = null;
        firstSelected = false;

        if(tempWire != null)
        {
            // The unfinished preview was never paid for, so removing it refunds nothing.
            tempWire.GetComponent<Wire>().RemoveWire();
        }

        //reset the layer of the node
        if(firstNode != null)
        {
            firstNode.layer = 0;
            firstNode = null;
        }

        //disabling the mouse sprite so that it cant be seen by the player
        MouseIconSetter.instance.DisableSprite();

        //resting the fading on all of the bars
        Store.instance.ResetButtons();

        // Puts wires back out of the cursor's reach until an upgrade is selected again.
        FloatAllWires(true);
        
        //reset mouse boolean
        mouseHold = false;
        
        //reset number
        heldNum = -1;
        
        //reset temporary wire
        tempWire = null;
        
    }

    public void FloatAllWires(bool should)
    {
        // Only Wire-tagged objects, such as the colliders from SpawnCollider, move between layers
        // 2 and 0.
        wires = GameObject.FindGameObjectsWithTag("Wire");
        foreach(GameObject wire in wires)
        {
            if(should)
            {
                wire.gameObject.layer = 2;
            }
            else
            {
                wire.gameObject.layer = 0;
            }
        }
    }

    public void FloatAllNodes(bool should)
    {
        nodes = GameObject.FindGameObjectsWithTag("Node");
        foreach(GameObject node in nodes)
        {
            if(should)
            {
                node.gameObject.layer = 2;
                Debug.Log("Did");
            }
            else
            {
                node.gameObject.layer = 0;
                Debug.Log("Not Did");
            }
        }

    }

    //at the end of a wire we want to spawn a capsule line collider which can be used by the enemies to hit the wire.
    public void SpawnCollider(GameObject line)
    {
        //first we need to get the positions of the line renderer on the line, this is done by the two get positions

        Vector2 pos1 = line.GetComponent<LineRenderer>().GetPosition(0);

        Vector2 pos2 = line.GetComponent<LineRenderer>().GetPosition(1);

        //we have now got the two ends of the wire in terms of line renderer positions

        //here we spawn a cube rather than a capsule since unity physics tend to have better collision behaviour with box colliders

        BoxCollider2D bc = new GameObject("Collider").AddComponent<BoxCollider2D>();
        bc.GetComponent<BoxCollider2D>().isTrigger = true;

        // Parenting lets hover and upgrade code reach the wire through transform.parent.
        bc.transform.parent = line.transform;
        //distance between both of these positions

        float distance = Vector3.Distance(pos1, pos2);      //a call to Vector3 also works here because the z value of the Vector2 is 0 meaning that the rotation doesnt effect the distance

        //from this we can work out the sizes of the capsule collider which will lie perfectly on the line renderer. it will look pretty akward in game view but in actual play look right
        bc.size = new Vector3(distance, 0.25f, 1f);

        //positioning gets more complicated given there is small issues with fraction values
        Vector3 averagedPos = (pos1 + pos2) / 2f;

        // Ends at (0,0) and (4,3) give length 5, centre (2,1.5), slope 0.75 and an angle of 36.87
        // degrees.
        bc.transform.position = averagedPos;

        //using trignometry to solve for theta (the angle of the hypotenuse of the wire in relation to the x axis)
        float angle = Mathf.Abs(pos1.y - pos2.y) / Mathf.Abs(pos1.x - pos2.x);       //SOH CAH TOA which is the opposite of the line divided by the adjacent, with the adjacent being the x axis

        //accounting for if the values are negative or if the roation is positive
        if((pos1.y < pos2.y && pos1.x > pos2.x ) || ( pos2.y < pos1.y && pos2.x > pos1.x))
        {
            // A falling line such as (0,0) to (4,-3) gets a slope of -0.75, which gives -36.87
            // degrees. Equal x values divide by zero, giving infinity and therefore 90 degrees.
            angle *= -1;
        }

        //turning it into degrees from radians
        angle = Mathf.Rad2Deg * Mathf.Atan(angle);

        //rotating the object in the angle that we just calculated
        bc.transform.Rotate(0f, 0f, angle);
        
        //changing the tag of the object
        bc.tag = "Wire";


        // A kinematic body is not moved by gravity or collisions. Layer 2 keeps the collider away
        // from the cursor until FloatAllWires(false) is called.
        Rigidbody2D rb = bc.gameObject.AddComponent<Rigidbody2D>();
        rb.isKinematic = true;
        bc.gameObject.layer = 2;
    }
    
}
