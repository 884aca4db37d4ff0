/*
 * Runs the spot-the-difference game. The stage picker leads to PlayAStage, which either reuses a
 * cached DFRound or loads that stage's prefab from Resources, wires it to this controller and the
 * shared timer, and starts it. Rounds report back through GameOver. A win saves progress under
 * level index 3 and advances to the next stage or the completion panel; a loss shows the fail
 * panel. Both paths try an interstitial.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using EasyMobile;

public class DFControl : MonoBehaviour {
	public	GameObject		_Pregame;
	public	GameObject		_PlayUI;
	public	GameObject		_Complete;
	public	GameObject		_Fail;
	public	GameObject		_CTNRound;

	private	int		stTotal	=	8;

	private	int		stProgress;

	private	int		currentStage;

	/// <summary>
	/// Holds one round per stage and is sized stTotal in Start, so revisiting a stage reactivates
	/// its object instead of instantiating it again.
	/// </summary>
	DFRound[]	_Rounds;
	public	TimerControl	_Timer;

	public	float	scWidth;
	public	float	scRate;
	public	CanvasScaler	_TheCanvas;

	public	AudioClip[]	soundFX;
	AudioSource	sPlayer;

	// Use this for initialization
	void Start () {
		AllContainerHide ();
		_Rounds	=	new DFRound[stTotal];
		sPlayer	=	GetComponent<AudioSource> ();

		stProgress	=	MyUtils.GetProgressOfTheLevel (3);

		_Pregame.SetActive (true);
		_Pregame.GetComponent<LevelPregame> ().ShowPregame (stTotal,stProgress);	

		CalculateResize ();
	}

	void	CalculateResize()
	{
		// Gives the screen width in canvas units when scaling matches height. For example, a
		// 2340x1080 screen with a reference height of 640 gives 2340 / 1.6875 ≈ 1386.7, and scRate
		// ≈ 1.44, which rounds use to scale their photos.
		scWidth	=	Screen.width / (Screen.height / _TheCanvas.referenceResolution.y);

		scRate	=	scWidth / 960f;

	}

	public	void	PickAStage(int sID)
	{
		currentStage	=	sID;
		
		_Pregame.SetActive (false);

		PlayAStage ();
	}

	public	void	PlayAStage()
	{
		_PlayUI.SetActive (true);

		if (_Rounds [currentStage] != null) {
			_Rounds [currentStage].gameObject.SetActive (true);

			_Rounds [currentStage].PrepareTheRound (currentStage);
		} else {
			// There is one prefab per stage index; for example, stage 2 loads DF/Round2.
			string	iLocation	=	"DF/Round"+currentStage.ToString();

			GameObject	iNext	=	Instantiate (Resources.Load (iLocation, typeof(GameObject))) as GameObject;

			// Passing false keeps the prefab's local layout relative to the container instead of
			// preserving its world position.
			iNext.transform.SetParent (_CTNRound.transform,false);

			_Rounds[currentStage]	=	iNext.GetComponent<DFRound>();

			_Rounds[currentStage].dControl	=	GetComponent<DFControl>();
			_Rounds [currentStage]._TheTimer	=	_Timer;

			_Rounds[currentStage].PrepareTheRound (currentStage);
		}
	}

	void	onTimeUp()
	{
		GameOver (false);
	}

	public	void	GameOver(bool uWin)
	{
		StartCoroutine (MakeTheGameOver (uWin));
	}

	IEnumerator	MakeTheGameOver(bool userWin)
	{
		// The finished round is hidden but stays cached in _Rounds for later replays.
		_Rounds [currentStage].gameObject.SetActive (false);

		yield	return	new	WaitForSeconds (.4f);

		if (userWin) {

			MyUtils.CompleteAStageOfLevel (3, currentStage);
			
			currentStage++;

			if (currentStage >= stTotal) {
				AllContainerHide ();

				_Complete.SetActive (true);
				MyUtils.CompleteALevel ();
			} else {
				PlayAStage ();
			}

			if (Advertising.IsInterstitialAdReady ()) {
				Advertising.ShowInterstitialAd ();
			}

		} else {
			_PlayUI.SetActive (false);
			_Fail.SetActive (true);

			if (Advertising.IsInterstitialAdReady ()) {
				Advertising.ShowInterstitialAd ();
			}
		}



	}

	public	void	CallPlaySound(int sid)
	{
		sPlayer.clip	=	soundFX [sid];
		sPlayer.Play ();
	}

	void Update () {
	
		if (Input.GetKeyDown (KeyCode.Escape)) {
			MyUtils.toHome ();
		}
	}

	void	AllContainerHide()
	{
		_Pregame.SetActive (false);
		_PlayUI.SetActive (false);
		_Fail.SetActive (false);
		_Complete.SetActive (false);
	}
}
