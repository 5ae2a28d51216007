using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Electricity : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine("End");
    }

    IEnumerator End()
    {
        // The effect lasts 0.2 seconds, then removes itself.
        yield return new WaitForSeconds(0.2f);
        Destroy(gameObject);
    }
}
