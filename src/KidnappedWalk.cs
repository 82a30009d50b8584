/*
 * Each frame, moves this object forward by speed times frame time through its CharacterController
 * while playing its default animation.
 */
using UnityEngine;

public class KidnappedWalk : MonoBehaviour {
	
	private CharacterController cc; 
	private Vector3 pos;
	public float speed;
	void Start () {
		cc = transform.GetComponent<CharacterController> ();
	}
	
	// Update is called once per frame
	void Update () {
		transform.animation.Play ();
		pos = transform.forward * speed * Time.deltaTime;
		cc.Move (pos);
		transform.animation.Play ();
	}
}
