/*
 * Drives a homing projectile. Initialize finds an object tagged targetTag and faces it. Update
 * then steers toward a point 10 units above that target and moves forward 5 units per second.
 * Without a target, or before Initialize, the missile does not move. It destroys itself after 3
 * seconds, or on hitting a collider with the target tag, where it spawns fx.
 */
using UnityEngine;

[System.Serializable] public class MissileController : MonoBehaviour {

	public string targetTag;  
	public Transform fx;
	public AudioClip sfx;
	private Transform target;
	private bool Initialized = false;
	// Use this for initialization
	public void Start () {
		Destroy (this.gameObject, 3.0f);
		  
	}
	
	public void Initialize () {
// find a target
		GameObject found = GameObject.FindGameObjectWithTag(targetTag);
		// If no object is found, target keeps its previous value, which starts as null.
		if(found != null) target = found.transform;
		if(target != null) transform.LookAt (target);
		Initialized = true;
	}
	
	// Update is called once per frame
	public void Update () {
	if(target != null && Initialized) {
		// Slerp by deltaTime times 1 covers only a fraction of the remaining angle each frame, so
		// the turn eases in.
		SmoothRotation(target.position + Vector3.up * 10, 1);
		transform.Translate(Vector3.forward * Time.deltaTime * 5);
	} 
	
	}
	
	public void SmoothRotation(Vector3 targetPos, float rotSpeed) {
         Quaternion rotation = Quaternion.LookRotation(targetPos - transform.position);
         transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * rotSpeed);
     }
     
public void OnCollisionEnter(Collision collision) {
    if(collision.gameObject.tag == targetTag) {
 
        //do fx.
        ContactPoint contact = collision.contacts[0];
        // Turns the effect's up axis to match the surface normal at the first contact.
        Quaternion rot = Quaternion.FromToRotation(Vector3.up, contact.normal);
        Vector3 pos = contact.point;
        Instantiate(fx, pos, rot);
        if (sfx) Audio.PlaySound(sfx,false);
        
        Destroy (this.gameObject);
    }
}
	
}
