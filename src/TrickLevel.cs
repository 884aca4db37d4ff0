using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class TrickLevel : MonoBehaviour
{

    public TrickControl tControl;

    //call its ? method and Events from this delcaration
    public UnityEvent _EVWhenComplete;
    public UnityEvent _EVWhenStart;

    //disable complete if already running the complete, prevent double call
    public bool makingEnding;

    //UI area to show the solution process
    public GameObject mySolution;

    public void CallMeToStart()
    {
        makingEnding = false;

        if (mySolution != null)
        {
            mySolution.SetActive(false);
        }

        if (_EVWhenStart != null) { _EVWhenStart.Invoke(); }
    }

    public void CompleteTheRound(float withDelay = 0.0f)
    {
        StartCoroutine(CallComplete(withDelay));
    }

    IEnumerator CallComplete(float dl)
    {
        if (!makingEnding)
        {
            makingEnding = true;

            if (_EVWhenComplete != null) { _EVWhenComplete.Invoke(); }

            yield return new WaitForSeconds(dl);

            //value move to next stage
            tControl.AStageComeplete();
        }
    }

    public void AWrongAction()
    {
        if (!makingEnding)
        {
            tControl.AWrong();
        }
    }

    public void ChangeLVCounter(string val)
    {
        tControl.stCounter.text = val;
    }
}
