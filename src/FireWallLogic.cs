using UnityEngine;

public class FirewallLogic : MonoBehaviour
{
    public bool CanStartFirewall;
    public GameObject FirewallPrefab;
    private GameObject FirewallCurrent;
    private ParticleSystem FirewallPS;
    public Vector2 MousePOS;

    // Start is called before the first frame update
    void Start()
    {
        // Gives Update a particle system to stop before any firewall exists.
        FirewallPS = FirewallPrefab.GetComponent<ParticleSystem>();
    }

    // Update is called once per frame
    void Update()
    {
        if (!CanStartFirewall)
        {
            FirewallPS.Stop();
        }
        else
        {
            if (Input.GetMouseButtonDown(0))
            {
                // The window closes one second after the first click. Later clicks add more
                // firewalls but don't extend it.
                Invoke("StopFireWallCreation", 1f);
                FirewallCurrent = Instantiate(FirewallPrefab);
                FirewallPS = FirewallCurrent.GetComponent<ParticleSystem>();
            }
            if (Input.GetMouseButton(0))
            {
                FirewallPS.Play();
                // Stored as a Vector2, so the firewall sits at z 0 rather than at the camera's
                // depth.
                MousePOS = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                FirewallCurrent.transform.position = MousePOS;
            }
            if (Input.GetMouseButtonUp(0))
            {
                FirewallPS.Stop();
            }
        }
    }

    void StopFireWallCreation()
    {
        CanStartFirewall = false;
        FirewallPS.Stop();
        // Later clicks' stops are dropped so they can't close the next window, and Update goes back
        // to the prefab's particle system, as in Start, since the firewall destroys itself.
        CancelInvoke("StopFireWallCreation");
        FirewallPS = FirewallPrefab.GetComponent<ParticleSystem>();
    }

    public void StartFireWallCreation()
    {
        CanStartFirewall = true;
        FirewallPS.Stop();
    }
}
