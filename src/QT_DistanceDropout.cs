/*
 * Hides this object's renderer whenever the assigned camera, or the main camera if none is
 * assigned, is at least DistanceFromCamera away, and checks again on every physics step.
 */
using UnityEngine;


public class QT_DistanceDropout : MonoBehaviour
{
public Camera CustomCamera;
public float DistanceFromCamera = 25f;
	
	void  FixedUpdate (  ){
		if (CustomCamera)
		{
			// The test is inclusive, so with the default of 25 a camera exactly 25 units away
			// already hides the object.
			if ((Vector3.Distance(CustomCamera.transform.position, transform.position ) >= DistanceFromCamera))
			{
				gameObject.GetComponent<Renderer>().enabled = false;
			}
			else
			{
				gameObject.GetComponent<Renderer>().enabled = true;
			}
		}
		else
		{
			if ((Vector3.Distance(Camera.main.transform.position, transform.position ) >= DistanceFromCamera))
			{
				gameObject.GetComponent<Renderer>().enabled = false;
			}
			else
			{
				gameObject.GetComponent<Renderer>().enabled = true;
			}
		}
}
}
