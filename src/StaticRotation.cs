/*
 * Sets the world rotation to zero every physics step, which keeps the object upright.
 */
using UnityEngine;

public class StaticRotation : MonoBehaviour
{
    private void FixedUpdate()
    {
        transform.eulerAngles = new Vector3(0f, 0, 0f);
    }
}
