/*
 * Swaps a device's sprite between happy and sad variants depending on whether the Node on the same
 * GameObject reports a connection to the core. Both Start and FixedUpdate decide what to do by
 * matching the current sprite's name. That match selects an entry of SpriteStates, whose order
 * must be server, laptop, phone, router, desktop. A sprite whose name matches no case is left
 * unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class SadDeviceState : MonoBehaviour
{
    private Node ServerNode;
    private SpriteRenderer SR;

    public SpriteState[] SpriteStates;

    private void Start()
    {
        // FixedUpdate uses both of these components without a null check, so each must be present
        // on this GameObject.
        ServerNode = gameObject.GetComponent<Node>();
        SR = gameObject.GetComponent<SpriteRenderer>();

        if (ServerNode.connectedToCore == true)
        {
            if (SR.sprite.name == "server")
            {
                SR.sprite = SpriteStates[0].SadSprite;
            }
            else if (SR.sprite.name == "laptop-2")
            {
                SR.sprite = SpriteStates[1].SadSprite;
            }
            else if (SR.sprite.name == "phone")
            {
                SR.sprite = SpriteStates[2].SadSprite;
            }
            else if (SR.sprite.name == "router-2")
            {
                SR.sprite = SpriteStates[3].SadSprite;
            }
            else if (SR.sprite.name == "desktop-4")
            {
                SR.sprite = SpriteStates[4].SadSprite;
            }
        }
    }


    private void FixedUpdate()
    {
        // Each physics step re-checks the connection, so the sprite follows a change in
        // connectedToCore within one step.
        if (ServerNode.connectedToCore == true)
        {
            // These checks only succeed if the assigned SadSprite assets carry exactly these
            // names, including "router_sad 1". A sad sprite with any other name would never switch
            // back to happy.
            if (SR.sprite.name == "server_sad")
            {
                SR.sprite = SpriteStates[0].HappySprite;
            }
            else if (SR.sprite.name == "laptop_sad")
            {
                SR.sprite = SpriteStates[1].HappySprite;
            }
            else if (SR.sprite.name == "phone_sad")
            {
                SR.sprite = SpriteStates[2].HappySprite;
            }
            else if (SR.sprite.name == "router_sad 1")
            {
                SR.sprite = SpriteStates[3].HappySprite;
            }
            else if (SR.sprite.name == "desktop_sad")
            {
                SR.sprite = SpriteStates[4].HappySprite;
            }
        }
        else
        {
            // Each branch matches only a happy sprite's name. A sprite that is already sad falls
            // through every branch and stays as it is.
            if (SR.sprite.name == "server")
            {
                SR.sprite = SpriteStates[0].SadSprite;
            }
            else if (SR.sprite.name == "laptop-2")
            {
                SR.sprite = SpriteStates[1].SadSprite;
            }
            else if (SR.sprite.name == "phone")
            {
                SR.sprite = SpriteStates[2].SadSprite;
            }
            else if (SR.sprite.name == "router-2")
            {
                SR.sprite = SpriteStates[3].SadSprite;
            }
            else if (SR.sprite.name == "desktop-4")
            {
                SR.sprite = SpriteStates[4].SadSprite;
            }
        }
    }
}

/// <summary>
/// Marked serializable so the SpriteStates array can be edited in the inspector. SpriteListName is
/// not read by the swapping logic.
/// </summary>
[System.Serializable]
public class SpriteState
{
    public string SpriteListName;
    public Sprite HappySprite;
    public Sprite SadSprite;
}
