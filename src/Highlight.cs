/*
 * Shows or hides a highlight backing object, with the bool choosing the node backing or the wire
 * backing.
 */
using UnityEngine;

public class Highlight : MonoBehaviour
{
    public Sprite[] nodeHighlights;
    public GameObject wireBack;
    public GameObject nodeBack;

    public void EnableHighlight(bool node)
    {
        if(node)
        {
            nodeBack.SetActive(true);
            // Node.Start only ever sets nodeRef to 0 to 4, so nodeHighlights needs at least five
            // sprites.
            nodeBack.GetComponent<SpriteRenderer>().sprite = nodeHighlights[gameObject.GetComponent<Node>().nodeRef];
        }
        else
        {
            wireBack.SetActive(true);
        }

    }
    public void DisableHighlight(bool node)
    {
        if(node)
        {
            nodeBack.SetActive(false);
        }
        else
        {
            wireBack.SetActive(false);
        }
    }
}
