/*
 * Countdown timer that shrinks theScale's width and shows whole seconds left while counting, then
 * sends onTimeUp to theControl once the end time passes. It stores an absolute end time, so
 * pausing and penalties work by shifting that time.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimerControl : MonoBehaviour {

    private float endTime;
    private float pauseTime;
    private float totalTime;

    public GameObject theControl;
    public float fullScale;
    public RectTransform theScale;
    public bool counting=false;
    public Text txtCount;

    // Use this for initialization
    void Start () {

        if (theScale) {

            // The bar's width before any countdown is taken as the full scale.
            fullScale = theScale.sizeDelta.x;

        }

    }

    public void StartCountDown(float limit)
    {
        totalTime = limit;
        endTime = Time.time + totalTime;

        if (theScale) {

            theScale.sizeDelta = new Vector2(fullScale, theScale.sizeDelta.y);
        }

        if (txtCount) {

            txtCount.text = ((int)totalTime).ToString();
        }

        counting = true;
    }

    // Update is called once per frame
    void Update () {
        if (counting) {
            if (endTime > Time.time) {

                if (theScale) {

                    // Width is proportional to time left, so 20 of 30 seconds left gives two
                    // thirds of fullScale.
                    float newScale = (endTime - Time.time) * fullScale / totalTime;
                    theScale.sizeDelta = new Vector2(newScale, theScale.sizeDelta.y);
                }

                if (txtCount) {

                    // Adding 1 after truncation rounds up, so 0.4 seconds left shows 1.
                    int theInt = (int)(endTime - Time.time) + 1;
                    txtCount.text = theInt.ToString();
                }
                
            } else {

                counting = false;

                theControl.SendMessage("onTimeUp");
            }

        }

    }

    public void onPause() {

        counting = false;
        pauseTime = Time.time;
    }

    public void onResume() {

        // Shifting the end by the paused span keeps the remaining time: if the end is 130, the
        // timer is paused at 115 and resumed at 125, the end becomes 140.
        endTime = endTime + Time.time - pauseTime;

        if (theScale) {

            float newScale = (endTime - Time.time) * fullScale / totalTime;
            theScale.sizeDelta = new Vector2(newScale, theScale.sizeDelta.y);
        }

        if (txtCount) {

            int theInt = (int)(endTime - Time.time) + 1;
            txtCount.text = theInt.ToString();
        }

        counting = true;
    }

    public void penaltyTime(float amout) {

        float leftTime = endTime - Time.time;

        // A penalty that uses up all remaining time ends the countdown at once instead of waiting
        // for Update.
        if (leftTime <= amout) {

            counting = false;
            theControl.SendMessage("onTimeUp");

        } else {

            endTime = endTime - amout;

        }
    }
}
