/*
 * Turns its object around the z axis by speed degrees every frame, keeping x and y, so the rate
 * depends on frame rate: speed 2 at 60 fps gives 120° per second.
 */
using UnityEngine;

public class Rotate : MonoBehaviour 
{
	public float speed;
	private Transform trans;
	private Vector3 rotation;
	void Start () 
	{
		trans = transform;
		rotation = trans.localRotation.eulerAngles;
	}

	void Update ()
	{
		rotation.z -= speed;
		trans.localRotation = Quaternion.Euler(rotation);
	}
}
