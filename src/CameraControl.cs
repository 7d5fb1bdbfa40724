/*
 * Spins and stretches this object from the keyboard. Holding w/s turns it about its local x axis,
 * a/d about its local y axis, and e/q grow or shrink its z scale within limits. Each key has a
 * flag that is set on key down and cleared on key up.
 */
using UnityEngine;

public class CameraControl : MonoBehaviour 
{
	/// <summary>
	/// Degrees per second, scaled by frame time, so holding a key for two seconds turns 30 degrees.
	/// </summary>
	private float spinSpeed = 15.0f;
	private Vector3 zoom = new Vector3(0.0f, 0.0f, 0.3f);

	private bool wPress = false;
	private bool aPress = false;
	private bool sPress = false;
	private bool dPress = false;
	private bool qPress = false;
	private bool ePress = false;

	public void resetPosition()
	{
		transform.rotation = Quaternion.identity;
		transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
	}

	private void Update()
	{
		if (Input.GetKeyDown ("w")) 
		{
			wPress = true; 
		}

		if (Input.GetKeyUp ("w")) 
		{
			wPress = false; 
		}

		if (Input.GetKeyDown ("a")) 
		{
			aPress = true; 
		}

		if (Input.GetKeyUp ("a")) 
		{
			aPress = false; 
		}

		if (Input.GetKeyDown ("s")) 
		{
			sPress = true; 
		}

		if (Input.GetKeyUp ("s")) 
		{
			sPress = false; 
		}

		if (Input.GetKeyDown ("d")) 
		{
			dPress = true; 
		}

		if (Input.GetKeyUp ("d")) 
		{
			dPress = false; 
		}

		if (Input.GetKeyDown ("q")) 
		{
			qPress = true; 
		}

		if (Input.GetKeyUp ("q")) 
		{
			qPress = false; 
		}

		if (Input.GetKeyDown ("e")) 
		{
			ePress = true; 
		}

		if (Input.GetKeyUp ("e")) 
		{
			ePress = false; 
		}



		if(wPress)
		{
			transform.Rotate(Vector3.right * Time.deltaTime * spinSpeed);
		}

		if(sPress)
		{
			transform.Rotate(-Vector3.right * Time.deltaTime * spinSpeed);
		}
			
		if(aPress)
		{
			transform.Rotate(Vector3.up * Time.deltaTime * spinSpeed);
		}

		if(dPress)
		{
			transform.Rotate(-Vector3.up * Time.deltaTime * spinSpeed);
		}

		// The limit is checked before each step, so z can end up slightly past 3.0 or 0.3 by one
		// frame's step.
		if (ePress && transform.localScale.z < 3.0f) 
		{
			transform.localScale += zoom * Time.deltaTime;
		}

		if (qPress && transform.localScale.z > 0.3f) 
		{
			transform.localScale -= zoom * Time.deltaTime;
		}
	}
}
