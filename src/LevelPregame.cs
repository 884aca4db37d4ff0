/*
 * Builds the stage selection list for a level. It creates one numbered item per stage and disables
 * the buttons for stages past the saved progress.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelPregame : MonoBehaviour
{
    public GameObject lvControl;
    public GameObject stageContainer;
    public GameObject _PRFStageItem;



    /// <summary>
    /// Appends totalStage items and does not clear existing ones. Example: with 3 stages and
    /// progress 1, stages 1 and 2 are clickable and stage 3 is disabled.
    /// </summary>
    public void ShowPregame(int totalStage,int currentProgress)
    {
        for (int i = 0;i < totalStage;i++)
        {
            GameObject aStageItem = Instantiate(_PRFStageItem);
            aStageItem.GetComponent<StageItem>().stID = i;
            aStageItem.GetComponent<StageItem>().myNumber.text = (i+1).ToString(); 
            aStageItem.GetComponent<StageItem>().lvControl = lvControl;
            if (i > currentProgress)
            {
                aStageItem.GetComponent<Button>().interactable = false;
            }
            // Passing false keeps the item's local layout values, so it takes its place in the
            // container's layout.
            aStageItem.transform.SetParent(stageContainer.transform, false);
        }
    }
    
}
