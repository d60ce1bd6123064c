/*
 * Sets a crowd figure's animation parameters by its type at start, and swaps the figure for a
 * ragdoll prefab when a Player-tagged object collides with it.
 */
using UnityEngine;

public class CrowdController : MonoBehaviour {

    Animator anim;
    public Crowdtype myCrowd;
    public GameObject myRagd;
    bool oneTime;

	// Use this for initialization
	void Start () {
        oneTime = true;
        anim = GetComponent<Animator>();
	
        switch (myCrowd)
        {
            case Crowdtype.bench:
                // Range with int bounds excludes the maximum, so benches get 0 or 1 and dancers
                // get 0, 1 or 2 as the blend value.
                int benchRand = UnityEngine.Random.Range(0, 2);
                anim.SetFloat("Bench", benchRand);
                break;

            case Crowdtype.Dancing:
                int DancingRand = UnityEngine.Random.Range(0, 3);
                anim.SetBool("DancingBool", true) ;
                anim.SetFloat("Dancing", DancingRand);
                break;

            case Crowdtype.idle:
                int idleRand = UnityEngine.Random.Range(0, 2);
                anim.SetBool("IdleBool", true);
                anim.SetFloat("Idle", 2);
                break;
        }

    }
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnCollisionEnter (Collision other)
    {
        if (other.gameObject.tag == "Player" && oneTime == true)
        {
            // The ragdoll takes the figure's position and rotation. oneTime blocks a second spawn
            // from another collision before Destroy takes effect at frame end.
            Instantiate(myRagd, transform.position, transform.rotation);
            Destroy(this.gameObject);
            oneTime = false;
        }
    }
}
