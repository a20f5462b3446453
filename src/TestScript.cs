/*
 * Copies five inspector flags into the Animator's bool parameters every frame, with FreddyDead set
 * to the inverse of isAlive.
 */
using UnityEngine;

public class TestScript : MonoBehaviour {

	public bool isJump;
	public bool isUnderWater;
	public bool isSpit;
	public bool isScratch;
	public bool isAlive = true;
	
	Animator animator;


	void Start () 
	{		
		animator = gameObject.GetComponent<Animator>();
	}
	
	void Update () 
	{
		animator.SetBool("FreddyDead", !isAlive);
		animator.SetBool("Jump", isJump);
		animator.SetBool("UnderWater", isUnderWater);
		animator.SetBool("Spit", isSpit);
		animator.SetBool("Scratch", isScratch);
	}
}
