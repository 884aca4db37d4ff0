/*
 * Turns a round photo into a tap target whose taps count as wrong taps for its round. It also
 * holds the photo's difference spots, image and loading indicator.
 */
using UnityEngine;
using UnityEngine.UI;

public class DFPhoto : MonoBehaviour {
	public	DFRound	rControl;
	public	GameObject[]	mySpots;
	public	Image	myPhoto;
	public	GameObject	myLoading;

	private void OnEnable()
	{
		Button	myBtn	=	GetComponent<Button> ();
		if (myBtn == null) {
			myBtn	=	gameObject.AddComponent<Button> ();
			myBtn.transition	=	Selectable.Transition.None;

			myBtn.onClick.AddListener (() => {	TapOnMe();	});

			myBtn.interactable	=	true;
		} else {
			myBtn.interactable	=	true;
		}
	}

	void	TapOnMe()
	{
		rControl.AWrongTap ();
	}
}
