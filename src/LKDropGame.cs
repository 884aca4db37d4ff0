/*
 * Runs one drop round. CallToPlay lines the orbs up frozen along the top. The first mouse click
 * keeps one random orb with physics on and hides the others, and Update restarts the round if that
 * orb leaves the view while still falling. BallReached ends the round with a success sound and a
 * one-second pause, then calls lControl.CompleteAStage. readyToDrop and falling decide which phase
 * Update handles.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class LKDropGame : MonoBehaviour {
    public LKControl lControl;

    public GameObject myUI;
    public GameObject myOBJs;

    public GameObject pickedORB;
    public GameObject[] _ORBs;
    bool readyToDrop;
    bool falling;

    /// <summary>
    /// Local x positions of the orb slots, matched to _ORBs by index; the orb at index 3 starts at
    /// (-0.6, 4.3).
    /// </summary>
    float[] xForOrb = new float[] { -1.8f, -1.4f, -1f, -0.6f, -0.2f, 0.2f, 0.6f, 1f, 1.4f, 1.8f };
    public AudioClip[] soundFX;

    public void CallToPlay() {
        myUI.SetActive(true);
        myOBJs.SetActive(true);

        //reset orb
        for (int i = 0; i < _ORBs.Length; i++){
            _ORBs[i].transform.localPosition = new Vector3(xForOrb[i], 4.3f, 0);
            // Physics stays off until a drop is chosen, so every orb hangs still at the top.
            _ORBs[i].GetComponent<Rigidbody2D>().simulated = false;
            _ORBs[i].GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
            _ORBs[i].transform.eulerAngles = new Vector3(0, 0, 0);
            _ORBs[i].SetActive(true);
        }

        readyToDrop = true;
        falling = false;
    }
	
	// Update is called once per frame
	void Update () {
        if (readyToDrop){
            if (Input.GetMouseButtonDown(0))
            {
                readyToDrop = false;
                myUI.SetActive(false);

                // Random.Range with ints excludes the upper bound, so picked runs from 0 to
                // _ORBs.Length - 1.
                int picked = UnityEngine.Random.Range(0, _ORBs.Length);

                for (int i = 0; i < _ORBs.Length; i++)
                {
                    if(i == picked)
                    {
                        _ORBs[i].GetComponent<Rigidbody2D>().simulated = true;
                        pickedORB = _ORBs[i];
                    }
                    else
                    {
                        _ORBs[i].SetActive(false);
                    }
                }
                falling = true;
            }
       }else {
            if(pickedORB.activeSelf && falling){
                //if still falling and out of view, play again
                if(!pickedORB.GetComponent<Renderer>().isVisible){
                    GetComponent<AudioSource>().clip = soundFX[1];
                    GetComponent<AudioSource>().Play();

                    CallToPlay();
                }
            }
       }
    }

    public void BallReached()
    {
        StartCoroutine(RunDone());
    }
    IEnumerator RunDone()
    {
        //record that we are not falling anymore
        falling = false;
        // falling is already cleared, so Update's miss check cannot restart the round during the
        // one-second wait below.
        pickedORB.SetActive(false);

        GetComponent<AudioSource>().clip = soundFX[0];
        GetComponent<AudioSource>().Play();

        yield return new WaitForSeconds(1f);
        //close the room
        myUI.SetActive(false);
        myOBJs.SetActive(false);

        //open next
        lControl.CompleteAStage();
    }
}
