/*
 * Runs the shop. Number keys 1 to 5 or a UI button pick a shop item by index and cancel any
 * placement in progress. They also set whether nodes or wires can be hit by the mouse raycast,
 * then after a short delay hand the item to GameManager as heldNum with its cursor icon. A
 * self-restarting coroutine pays income from connected nodes every second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Store : MonoBehaviour
{
    //singelton
    public static Store instance = null;

    //player start with no money
    public int wallet = 0;

    //changed from inspector
    public Data data;
    /// <summary>
    /// Both sprite arrays are indexed by button position, so each must be at least as long as
    /// buttons.
    /// </summary>
    public Sprite[] onButtonSprites;
    public Sprite[] offButtonSprites;

    //UI elements
    public Image[] buttons;
    [Space(20)]
    public Text BitWalletValueText;

    void Awake()
    {
        instance = this;
        // TotalBits is the running income total shown on the game-over screen, and it restarts
        // from zero here.
        PlayerPrefs.SetInt("TotalBits", 0);
    }

    //basic takes keyboard inputs to change which item the player has in their hand
    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Alpha1))
        {

            // Pressing the key of the item already held does nothing. Otherwise CancelPlacement
            // drops any half-drawn wire and sets heldNum back to -1.
            if (GameManager.instance.heldNum != 0)
            {

                GameManager.instance.CancelPlacement();
                GameManager.instance.FloatAllNodes(false);
                buttons[0].sprite = onButtonSprites[0];
                Debug.Log("worked");
                for (int i = 0; i < buttons.Length; i++)
                {
                    if (i != 0)
                    {
                        buttons[i].sprite = offButtonSprites[i];
                    }
                }
                // With heldNum now -1, OnStoreButtonClick's check passes, and the item is handed
                // over later in Fade.
                OnStoreButtonClick(0);
            }
        }
        if (Input.GetKeyUp(KeyCode.Alpha2))
        {
            if (GameManager.instance.heldNum != 1)
            {
                GameManager.instance.CancelPlacement();
                GameManager.instance.FloatAllNodes(false);
                buttons[1].sprite = onButtonSprites[1];
                for (int i = 0; i < buttons.Length; i++)
                {
                    if (i != 1)
                    {
                        buttons[i].sprite = offButtonSprites[i];
                    }
                }
                OnStoreButtonClick(1);
            }
        }
        if (Input.GetKeyUp(KeyCode.Alpha3))
        {
            if (GameManager.instance.heldNum != 2)
            {
                GameManager.instance.CancelPlacement();
                // Power surge and fibre optic act on wires. So wires leave layer 2, Unity's Ignore
                // Raycast layer, and nodes join it, letting the mouse raycast hit wire colliders
                // instead of nodes.
                GameManager.instance.FloatAllWires(false);
                GameManager.instance.FloatAllNodes(true);
                buttons[2].sprite = onButtonSprites[2];
                for (int i = 0; i < buttons.Length; i++)
                {
                    if (i != 2)
                    {
                        buttons[i].sprite = offButtonSprites[i];
                    }
                }
                OnStoreButtonClick(2);
            }
        }
        if (Input.GetKeyUp(KeyCode.Alpha4))
        {
            if (GameManager.instance.heldNum != 3)
            {
                GameManager.instance.CancelPlacement();
                GameManager.instance.FloatAllWires(false);
                GameManager.instance.FloatAllNodes(true);
                buttons[3].sprite = onButtonSprites[3];
                for (int i = 0; i < buttons.Length; i++)
                {
                    if (i != 3)
                    {
                        buttons[i].sprite = offButtonSprites[i];
                    }
                }
                OnStoreButtonClick(3);
            }
        }
        if (Input.GetKeyUp(KeyCode.Alpha5))
        {
            if (GameManager.instance.heldNum != 4)
            {
                // The firewall placement check in GameManager needs nothing under the cursor, so
                // this key changes no layers.
                GameManager.instance.CancelPlacement();
                buttons[4].sprite = onButtonSprites[4];
                for (int i = 0; i < buttons.Length; i++)
                {
                    if (i != 4)
                    {
                        buttons[i].sprite = offButtonSprites[i];
                    }
                }
                OnStoreButtonClick(4);
            }
        }

    }

    void Start()
    {
        BitWalletValueText.text = wallet.ToString();
        StartCoroutine("MoneyGenerate");
    }

    //different corutine for when the player interacts with each button, fading in and out and making visible
    IEnumerator Fade(int buttonNum)
    {
        buttons[buttonNum].sprite = onButtonSprites[buttonNum];
        for(int i = 0; i < buttons.Length; i ++)
        {
            if(i != buttonNum)
            {
                buttons[i].sprite = offButtonSprites[i];
            }
        }

        // Until this wait ends, heldNum stays -1, so none of GameManager's placement checks can
        // fire. Each of those checks needs heldNum from 0 to 4.
        yield return new WaitForSeconds(0.1f);

        if(buttonNum == 2 || buttonNum == 3)
        {
            GameManager.instance.FloatAllWires(false);
            GameManager.instance.FloatAllNodes(true);
        }
        if(buttonNum == 0 || buttonNum == 1)
        {
            GameManager.instance.FloatAllNodes(false);
        }
        GameManager.instance.mouseHold = true;
        // The item's art[0] doubles as the cursor icon. Setting mouseHold above keeps further Fade
        // calls from starting until the next cancel.
        GameManager.instance.held = data.shopItems[buttonNum].art[0];
        MouseIconSetter.instance.SetSprite(GameManager.instance.held);
        GameManager.instance.heldNum = buttonNum;
        BitWalletValueText.text = wallet.ToString();
    }

    //for when the player clicks the button, the game manager is told that this item is in the players hand, whereas the corutine is called whenever the key is pressed
    public void OnStoreButtonClick(int buttonNum)
    {
        if (buttonNum != GameManager.instance.heldNum)
        {
            GameManager.instance.CancelPlacement();
            AudioManager.instance.PlaySoundRandomPitch(AudioManager.instance.soundData.UISounds[0].sound[0]);
            if (GameManager.instance.mouseHold == false)
            {
                StartCoroutine("Fade", buttonNum);
            }
        }
    }

    //for when the player changes between items without having finished a wire or cancelling is it so it doesnt stay highlighted
    public void ResetButtons()
    {
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].sprite = offButtonSprites[i];
        }
    }

    //using the techTeir system, we are able to make the player gain more money if they live longer and progress with wire better
    IEnumerator MoneyGenerate()
    {
        // Only objects tagged Node are searched, so the core, tagged Core, pays nothing itself.
        GameObject[] nodes = GameObject.FindGameObjectsWithTag("Node");
        foreach(GameObject node in nodes)
        {
            if(node.GetComponent<Node>().connectedToCore == true)
            {
                // Each connected node pays nodeRef + 1 per tick, so farther nodes earn more: nodes
                // with nodeRef 0 and 3 add 1 + 4 = 5.
                wallet += node.GetComponent<Node>().nodeRef + 1;
                PlayerPrefs.SetInt("TotalBits", PlayerPrefs.GetInt("TotalBits") + node.GetComponent<Node>().nodeRef + 1);
            }
        }
        BitWalletValueText.text = wallet.ToString();
        // WaitForSeconds uses scaled time, so no income is paid while Time.timeScale is 0. The
        // coroutine then starts a fresh copy of itself rather than looping.
        yield return new WaitForSeconds(1);
        StartCoroutine("MoneyGenerate");
    }
    
}
