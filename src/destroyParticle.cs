using UnityEngine;

public class destroyParticle : MonoBehaviour {

    ParticleSystem ps;
	// Use this for initialization
	void Start () {
        ps = GetComponent<ParticleSystem>();
	}
	
	// Update is called once per frame
	void Update () {
        // Checks ps first so that an object without a particle system is never destroyed.
        if (ps && !ps.IsAlive()) { 
            Destroy(gameObject);
        }
	}
}
