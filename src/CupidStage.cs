/*
 * Forwards a ball hit reported for this stage to the controller's AFail.
 */
using UnityEngine;

public class CupidStage : MonoBehaviour {

	public	CupidControl	cControl;

	public	void	BallHit()
	{
		cControl.AFail ();
	}

}
