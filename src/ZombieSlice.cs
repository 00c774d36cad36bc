/*
 * Once Fly is called, the slice turns to x -90, gets an upward force of 500 and drag 3 after 0.7
 * s; any collision then zeroes its velocity, marks it grounded and destroys it 5 s later.
 */
using UnityEngine;

public class ZombieSlice : MonoBehaviour
{
	Transform myT;
	Rigidbody body;
	bool _isFull;
	bool _isGrounded;
	
	public bool isFull
	{
		get
		{
			return _isFull;
		}
	}
	
	public bool isGrounded
	{
		get
		{
			return _isGrounded;
		}
	}

	public void Awake()
	{
		myT = transform;
		body = rigidbody;
	}

	// Fly the torture slice.
	public void Fly()
	{
		_isFull = true;
		myT.eulerAngles = new Vector3(-90, myT.eulerAngles.y, 0);
		body.AddForce(Vector3.up * 500);
		
		Invoke("AddDrag", 0.7f);
	}
	
	void AddDrag()
	{
		body.drag = 3;
	}
	
	public void Grounded()
	{
		_isGrounded = true;
		body.velocity = Vector3.zero;
		Destroy(gameObject, 5f);
	}
	void OnCollisionEnter() { Grounded(); }
}
