/*
 * Shifts the eye from its start position toward the mouse, scaled by factor and clamped to limit.
 * With the defaults, a mouse 1 unit from reference gives 0.25, which is clamped to 0.08.
 */
using UnityEngine;

public class EyeLogic : MonoBehaviour
{

    public float factor = 0.25f;
    public float limit = 0.08f;

    public Transform reference;

    private Vector3 center;

    // Start is called before the first frame update
    void Start()
    {
        center = transform.position;
    }

    void Update()
    {
        Vector3 mouse = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        mouse.z = 0f;
        Vector3 difference = (mouse - reference.position) * factor;
        difference = Vector3.ClampMagnitude(difference, limit);


        transform.position = center + difference;
    }

}
