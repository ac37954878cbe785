/*
 * Rolls the ball with horizontal input as torque, jumps on W only when a downward ray finds
 * ground, and plays a random hit sound on collisions.
 */
using UnityEngine;

public partial class BallControl : MonoBehaviour
{

	float distToGround;

	public int rotationSpeed = 100;
	public int jumpHeight = 8;

	public virtual void Start()
	{
		// Half the collider's height, so a ray cast from the centre just reaches the bottom.
		distToGround = GetComponent<Collider>().bounds.extents.y;
	}

	public virtual void Update()
	{
		var torque = Input.GetAxis("Horizontal") * rotationSpeed;
		torque *= Time.deltaTime;

		GetComponent<Rigidbody>().AddRelativeTorque(Vector3.back * torque);

		if (Input.GetKeyDown("w"))
		{
			if (Grounded())
			{
				var velocity = GetComponent<Rigidbody>().velocity;
				
				velocity.y = jumpHeight;

				GetComponent<Rigidbody>().velocity = velocity;
			}
		}



	}

	public virtual bool Grounded()
	{
		// The extra 0.1 lets the ray reach ground lying slightly below the collider.
		return Physics.Raycast(transform.position, -Vector3.up, distToGround + 0.1f);
	}


	/// <summary>
	/// Play Hit Sound
	/// </summary>
	public virtual void OnCollisionEnter()
	{
		// The integer overload excludes 4, so index 2 and 3 both select the third clip.
		var index = Random.Range(0, 4);

		if (index == 0)
		{
			GetComponent<AudioSource>().clip = hit1Sound;
		}
		else if (index == 1)
		{
			GetComponent<AudioSource>().clip = hit2Sound;
		}
		else
		{
			GetComponent<AudioSource>().clip = hit3Sound;
		}

		GetComponent<AudioSource>().pitch = Random.Range(0.9f, 1.1f);

		GetComponent<AudioSource>().Play();
	}
}
