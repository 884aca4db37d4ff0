/*
 * Runs a card game in which cards flip face down, gather, and scatter to shuffled positions, and
 * the player must turn over three safe cards. ClickStart makes a random permutation of positions
 * and plays the shuffle animation in RunStart. UserPick flips one card in ShowPicked. Cards 4 and
 * 5 fail the stage straight away, and three picks of any other card complete it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class LKCard : MonoBehaviour
{
    public LKControl    lControl;
    public GameObject   myUI, _STBtn;
    public AudioClip[]  soundFX;

    public GameObject[] _CardsOBJ;
    public GameObject[] _CardBack;

    /// <summary>
    /// Home position of each card by index. The shuffle moves card i to posForCards[rdPos[i]].
    /// </summary>
    public Vector2[]    posForCards;
    
    private int         pickCount;
    private int[]       rdPos;

    private bool        canPick;

    /// <summary>
    /// Seconds for a move. Each half-flip takes half of it.
    /// </summary>
    private float       shuffleDura = 0.8f;


    /// <summary>
    /// Puts every card back face up at its home position and makes it clickable again.
    /// </summary>
    public void CallToPlay()
    {
        pickCount = 0;
        _STBtn.SetActive(true);
        for (int i=0;i<_CardsOBJ.Length;i++)
        {
            _CardsOBJ[i].GetComponent<RectTransform>().anchoredPosition = posForCards[i];
            _CardsOBJ[i].GetComponent<UnityEngine.UI.Button>().interactable = true;
            _CardBack[i].SetActive(false);
        }
        myUI.SetActive(true);
    }

    public void ClickStart()
    {
        // A shuffled permutation, so each card lands on a distinct slot.
        rdPos = RandomizeGlobal.CreatAnSimpleIntArray(_CardsOBJ.Length);
        rdPos = RandomizeGlobal.ShuffleInt(rdPos);
        
        StartCoroutine(RunStart());
    }

    private IEnumerator RunStart()
    {
        _STBtn.SetActive(false);

        //TURN THEM AWAY
        for (int i=0;i<_CardsOBJ.Length;i++)
        {
            // All cards slide to the centre while turning edge-on over the first half of the move,
            // which hides the face change.
            _CardsOBJ[i].GetComponent<RectTransform>().DOAnchorPos(new Vector2(0,0), shuffleDura);
            _CardsOBJ[i].GetComponent<RectTransform>().DORotate(new Vector3(0,-90,0), shuffleDura/2).SetEase(Ease.Linear);
        
        }


        yield return new WaitForSeconds(shuffleDura / 2);
        for (int i = 0; i < _CardsOBJ.Length; i++)
        {
            // Backs are shown while the card is edge-on, then it turns back to flat, so it looks
            // flipped over.
            _CardBack[i].SetActive(true);
            _CardsOBJ[i].GetComponent<RectTransform>().DORotate(new Vector3(0, 0, 0), shuffleDura / 2).SetEase(Ease.Linear);
        }
        

        yield return new WaitForSeconds(shuffleDura/2);
        for (int i = 0; i < _CardsOBJ.Length; i++)
        {
            // Picking is allowed as soon as this final move starts, without waiting for it to end.
            _CardsOBJ[i].GetComponent<RectTransform>().DOAnchorPos(posForCards[rdPos[i]], shuffleDura);
        }

        canPick = true;
    }

    public void UserPick(int id)
    {
        if (canPick)
        {
            StartCoroutine(ShowPicked(id));
        }
    }

    /// <summary>
    /// Disables the picked card's button so it can't count twice. It flips the card face up by the
    /// same edge-on trick and then judges it by card index, not by position.
    /// </summary>
    private IEnumerator ShowPicked(int cid)
    {
        canPick = false;
        _CardsOBJ[cid].GetComponent<UnityEngine.UI.Button>().interactable = false;
        _CardsOBJ[cid].GetComponent<RectTransform>().DORotate(new Vector3(0, -90, 0), shuffleDura / 2).SetEase(Ease.Linear);
        yield return new WaitForSeconds(shuffleDura / 2);
        _CardBack[cid].SetActive(false);
        _CardsOBJ[cid].GetComponent<RectTransform>().DORotate(new Vector3(0, 0, 0), shuffleDura / 2).SetEase(Ease.Linear);
        
        yield return new WaitForSeconds(shuffleDura / 2);
        // Cards 4 and 5 lose wherever they land. Example: picks 0, 2 and 3 reach pickCount 3 and
        // win; picking 5 at any time fails.
        if (cid==4 ||cid==5)
        {
            //FAIL
            GetComponent<AudioSource>().clip = soundFX[1];
            GetComponent<AudioSource>().Play();

            yield return new WaitForSeconds(1f);
            myUI.SetActive(false);
            lControl.WhenFail();
        }
        else
        {
            GetComponent<AudioSource>().clip = soundFX[0];
            GetComponent<AudioSource>().Play();

            pickCount++;
            if (pickCount >= 3)
            {
                //DONE. A CORRECT CARD SET.
                yield return new WaitForSeconds(1f);
                myUI.SetActive(false);
                lControl.CompleteAStage();
            }
            else
            {
                canPick = true;
            }
        }
    }

}
