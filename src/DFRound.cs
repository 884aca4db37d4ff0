/*
 * Runs one spot-the-difference round with two photos. PrepareTheRound resets the found count and
 * starts a coroutine that scales the photos by the controller's scRate, pairs each hidden spot
 * with its twin on the other photo, and downloads any photo not yet cached. Once every photo is
 * loaded, taps are enabled and StartCountDown(300) is called. Three found pairs end the round as a
 * win, and each wrong tap passes a 10 penalty to the timer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DFRound : MonoBehaviour
{
	public	DFControl	dControl;
	public	GameObject[]	_Pic;

	public	TimerControl	_TheTimer;

	int		foundCount;
	int	myStageID;

	Sprite[]	_Photos;

	/// <summary>
	/// Two links per stage: stage n uses indices 2n and 2n+1, so the list covers stages 0 to 7.
	/// </summary>
	string[]	ptLinks	=	new	string[]{
		"https://photos.example/df0a.jpg",
		"https://photos.example/df0b.jpg",
		"https://photos.example/df1a.jpg",
		"https://photos.example/df1b.jpg",
		"https://photos.example/df2a.jpg",
		"https://photos.example/df2b.jpg",
		"https://photos.example/df3a.jpg",
		"https://photos.example/df3b.jpg",
		"https://photos.example/df4a.jpg",
		"https://photos.example/df4b.jpg",
		"https://photos.example/df5a.jpg",
		"https://photos.example/df5b.jpg",
		"https://photos.example/df6a.jpg",
		"https://photos.example/df6b.jpg",
		"https://photos.example/df7a.jpg",
		"https://photos.example/df7b.jpg"

	};

	public	void	PrepareTheRound(int myID)
	{
		foundCount	=	0;
		myStageID	=	myID;
		StartCoroutine (RunPreload ());
	}

	IEnumerator	RunPreload()
	{
		for (int i = 0; i < _Pic.Length; i++) {
			_Pic[i].GetComponent<DFPhoto> ().myLoading.SetActive (true);
			_Pic [i].GetComponent<RectTransform> ().localScale = new Vector3 (dControl.scRate, dControl.scRate, 1f);

			_Pic [i].GetComponent<Button> ().interactable = false;
			// Photo 0's spots pair with photo 1's and vice versa, matched by their position j in
			// mySpots, so each photo needs at least three spots.
			GameObject	exItem = _Pic[1];

			if(i==1)
				exItem	=	_Pic[0];

			for (int j = 0; j < 3; j++) {
				GameObject	mySpot	=	_Pic[i].GetComponent<DFPhoto>().mySpots[j];

				mySpot.GetComponent<DFSpot>().sameItem	=	exItem.GetComponent<DFPhoto>().mySpots[j];

				Color	myColor	=	mySpot.GetComponent<Image>().color;
				myColor.a	=	0f;

				mySpot.GetComponent<Image>().color	=	myColor;
			}
		}

		// Downloaded sprites stay on this cached round, so a retry or replay only fetches the
		// photos still missing.
		if (_Photos == null) {
			_Photos	=	new	Sprite[2];
		}

		bool	loadPhotoCompleted	=	true;

		for (int i = 0; i < _Pic.Length; i++) {
			
			if (_Photos [i] == null) {
				string	pLink	=	ptLinks[myStageID*2+i];


				using	WWW	_SConnection	=	new	WWW (pLink);


				yield	return _SConnection;

				// On error the loop stops and PreloadCompleted is skipped, so taps stay off until
				// the dialog choice retries or returns home.
				if (_SConnection.error != null) {

					var	confirmPopup = EasyMobile.NativeUI.ShowTwoButtonAlert("Connection Error", "Fail to load photo. Please make sure you have internet connection.", "Try again", "Quit");

					confirmPopup.OnComplete	+=	ErrorWhenDownload;

					loadPhotoCompleted	=	false;

					break;
				} else {
					Rect	rect = new Rect(0,0,_SConnection.texture.width,_SConnection.texture.height);

					_Photos[i]	=	Sprite.Create(_SConnection.texture, rect, new Vector2(0.5f,0.5f));
				}

				_Pic[i].GetComponent<DFPhoto> ().myPhoto.sprite	=	_Photos[i];
			}
		}

		if (loadPhotoCompleted) {
			PreloadCompleted ();
		}
	}

	void	ErrorWhenDownload(int buttonIndex)
	{
		if (buttonIndex == 0) {
			// Retrying reruns the whole preload, hiding the spots and disabling the buttons again
			// while skipping photos already loaded.
			StartCoroutine (RunPreload ());
		} else if (buttonIndex == 1) {
			MyUtils.toHome ();
		}

	}

	void	PreloadCompleted()
	{
		for (int i = 0; i < _Pic.Length; i++) {
			_Pic[i].GetComponent<DFPhoto> ().myLoading.SetActive (false);

			_Pic [i].GetComponent<Button> ().interactable = true;
		}

		_TheTimer.StartCountDown (300);
	}

	public	void	ASpotFound()
	{
		foundCount++;

		dControl.CallPlaySound (0);

		if (foundCount >= 3) {
			dControl.GameOver (true);

			_TheTimer.onPause ();
		}

	}

	public	void	AWrongTap()
	{
		_TheTimer.penaltyTime (10f);

		dControl.CallPlaySound (1);
	}

}
