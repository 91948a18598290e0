using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class bulletControl : MonoBehaviour
{
    public int bulletForceMultiplier;
    // Start is called before the first frame update
    void Start()
    {
        // The push is applied once at spawn as a single force along the object's forward axis,
        // scaled only by bulletForceMultiplier.
        GetComponent<Rigidbody>().AddForce(transform.forward * bulletForceMultiplier);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
