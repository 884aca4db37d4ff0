/*
 * A difference spot on one photo. Tapping it reveals both it and its twin and disables both, so a
 * pair counts once before the round is told.
 */
using UnityEngine;
using UnityEngine.UI;

public class DFSpot : MonoBehaviour {
	public	DFRound	rControl;
	public	GameObject	sameItem;

	private void OnEnable()
	{
		Button	myBtn	=	GetComponent<Button> ();
		if (myBtn == null) {
			myBtn	=	gameObject.AddComponent<Button> ();
			myBtn.transition	=	Selectable.Transition.None;

			// The listener is only added when the Button is first created, so re-enabling never
			// stacks handlers.
			myBtn.onClick.AddListener (() => {	TapMe();	});

			myBtn.interactable	=	true;
		} else {
			myBtn.interactable	=	true;
		}
	}



	void	TapMe()
	{
		ChangeAfterFound (gameObject);

		ChangeAfterFound (sameItem);

		rControl.ASpotFound ();
	}

	void	ChangeAfterFound(GameObject theSpot)
	{
		Color	myColor	=	theSpot.GetComponent<Image>().color;
		myColor.a	=	1f;

		theSpot.GetComponent<Image>().color	=	myColor;

		theSpot.GetComponent<Button>().interactable	=	false;
	}

}
