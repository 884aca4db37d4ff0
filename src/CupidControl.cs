/*
 * Runs the tap-to-lift game. Start shows the stage picker, PickAStage enables the chosen stage and
 * parks the orb, and Update turns each tap into an upward impulse. Stage objects report back
 * through AFail, CaughtTheOrb and ReachGoal, and the shared wePlaying flag decides whether input
 * and those callbacks act. Clearing a stage saves progress under level index 0, then shows either
 * the next stage or the completion panel.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using EasyMobile;

public class CupidControl : MonoBehaviour {

	public	GameObject		_Pregame;
	public	GameObject		_Playlayout;
	public	GameObject		_PlayUI;
	public	GameObject		_Pause;
	public	GameObject		_Complete;

	public	GameObject		theORB;
	public	GameObject		theChibi;
	public	GameObject		_intructTxt;
	public	GameObject		reachFX;

	private	int		stTotal	=	11;

	private	int		stProgress;

	private	int		currentStage;

	private	float	jumpForce	=	280f;

	public	GameObject[]	_Stages;
	/// <summary>
	/// Indexed 0 tap, 1 fail, 2 catch and 3 goal, so at least four clips are needed.
	/// </summary>
	public	AudioClip[]		soundFX;

	public	Text	stCounter;

	public	Sprite[]	sprChibi;

	private	bool	wePlaying	=	false;
	/// <summary>
	/// True while the orb waits kinematic at the start; the first tap turns its physics on and
	/// hides the instruction.
	/// </summary>
	bool	idleOrb	=	false;
	// Use this for initialization
	void Start () {
		AllContainerHide ();
		stProgress	=	MyUtils.GetProgressOfTheLevel (0);

		_Pregame.SetActive (true);
		_Pregame.GetComponent<LevelPregame> ().ShowPregame (stTotal,stProgress);
	}

	public	void	PickAStage(int sID)
	{
		currentStage	=	sID;

		_Pregame.SetActive (false);

		ResetTheOrb ();

		_Playlayout.SetActive (true);
		_PlayUI.SetActive (true);

		ShowLevel ();

		wePlaying	=	true;
	}

	void	ShowLevel()
	{
		stCounter.text	=	"stage: " + (currentStage + 1).ToString ();

		_Stages [currentStage].SetActive (true);

		theChibi.GetComponent<SpriteRenderer> ().sprite	=	sprChibi [Random.Range(0,sprChibi.Length)];
	}
	// Update is called once per frame
	void Update () {
	
		if(wePlaying)
		{
			if (Input.GetMouseButtonDown (0)) {
				if (idleOrb) {
					theORB.GetComponent<Rigidbody2D> ().isKinematic	=	false;
					theORB.GetComponent<Rigidbody2D> ().simulated	=	true;
					_intructTxt.SetActive (false);
					idleOrb	=false;
				}


				// Clearing velocity before the impulse makes a tap during a fast fall lift the orb
				// as much as a tap from rest.
				theORB.GetComponent<Rigidbody2D> ().velocity	=	Vector2.zero;

				theORB.GetComponent<Rigidbody2D> ().AddForce (new Vector2 (0, jumpForce));

				GetComponent<AudioSource> ().clip	=	soundFX [0];
				GetComponent<AudioSource> ().Play ();
			}
			if (Input.GetKeyDown (KeyCode.Escape)) {
				ClickPause ();
			}
		}
	}

	void	ResetTheOrb()
	{
		theORB.transform.position	=	new Vector3 (0f, -4f, -2f);
		theORB.GetComponent<Rigidbody2D> ().isKinematic	=	true;
		theORB.GetComponent<Rigidbody2D> ().simulated	=	false;

		idleOrb	=	true;
	}

	public	void	ClickPause()
	{
		wePlaying	=	false;
		_Pause.SetActive (true);
		// A timeScale of 0 freezes physics and scaled waits until ClickResume sets it back to 1.
		Time.timeScale	=	0f;
	}

	public	void	ClickResume()
	{
		wePlaying	=	true;
		Time.timeScale	=	1f;
		_Pause.SetActive (false);
	}

	public	void	AFail()
	{
		// The guard makes repeated hits count once; taps stay ignored until CaughtTheOrb resets
		// the orb and sets the flag again.
		if(wePlaying)
		{
			wePlaying	=	false;
			theORB.GetComponent<Rigidbody2D> ().velocity	=	Vector2.zero;

			Camera.main.DOShakePosition (.2f, 0.4f, 10, 90f);

			GetComponent<AudioSource> ().clip	=	soundFX [1];
			GetComponent<AudioSource> ().Play ();
		}

	}

	public	void	CaughtTheOrb()
	{
		ResetTheOrb ();
		wePlaying	=	true;

		GetComponent<AudioSource> ().clip	=	soundFX [2];
		GetComponent<AudioSource> ().Play ();
	}

	public	void	ReachGoal()
	{
		if (wePlaying) {
			// Together with the flag cleared at the start of the coroutine, this stops a second
			// goal contact from starting another run.
			StartCoroutine (RunReachGoal());
		}
	}

	IEnumerator	RunReachGoal()
	{
		wePlaying	=	false;
		theORB.GetComponent<Rigidbody2D> ().simulated	=	false;

		CFX_SpawnSystem.GetNextObject(reachFX,true);

		GetComponent<AudioSource> ().clip	=	soundFX [3];
		GetComponent<AudioSource> ().Play ();

		_Stages [currentStage].SetActive (false);

		theORB.SetActive (false);
		ResetTheOrb ();

		MyUtils.CompleteAStageOfLevel (0, currentStage);

		yield return new WaitForSeconds (1.5f);

		currentStage++;

		// For example, clearing stage index 10 makes currentStage 11, which equals stTotal, so the
		// completion panel shows instead of another stage.
		if (currentStage >=stTotal) {
			
			AllContainerHide ();
			_Complete.SetActive (true);
			MyUtils.CompleteALevel ();

		} else {

			theORB.SetActive (true);

			ShowLevel ();

			wePlaying	=	true;

		}

		// Checked after the increment: clearing index 0 gives 1 and skips the ad, while clearing
		// index 1 or later shows one if it is ready, including after the last stage.
		if (currentStage > 1) {
			if (Advertising.IsInterstitialAdReady ()) {
				Advertising.ShowInterstitialAd ();
			}
		}
	}

	void	AllContainerHide()
	{
		_Pregame.SetActive (false);
		_PlayUI.SetActive (false);
		_Playlayout.SetActive (false);
		_Pause.SetActive (false);
		_Complete.SetActive (false);
	}
}
