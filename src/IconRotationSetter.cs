/*
 * Shows the first child only while the parent's EnemyBugLogic reports BitingWire. Meanwhile it
 * sets this object's world rotation to zero, so the icon ignores the parent's rotation.
 */
using UnityEngine;

public class IconRotationSetter : MonoBehaviour
{
    public GameObject ParentOBJ;
    public GameObject Child;
    void Start()
    {
        ParentOBJ = gameObject.transform.parent.gameObject;
        Child = gameObject.transform.GetChild(0).gameObject;
    }

    void FixedUpdate()
    {
        if(ParentOBJ.GetComponent<EnemyBugLogic>().BitingWire == true)
        {
            Child.SetActive(true);
            transform.eulerAngles = new Vector3(0f, 0f, 0f);

        }
        else
        {
            Child.SetActive(false);
        }
    }
}
