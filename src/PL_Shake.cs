/*
 * Detects a shake by high-pass filtering the accelerometer: a slow low-pass average is subtracted
 * from each reading, and a large remainder fires _EVShakeDetect. After a hit, detection pauses
 * until ReEnableDetect runs delayToReEnable seconds later; with a delay of zero it stays off.
 * CheckShakeWithCondi is separate from this and reads only conditionMeet.
 */
using UnityEngine;
using UnityEngine.Events;

public class PL_Shake : MonoBehaviour {

    public bool shakeDetected;//Gesture condition meet

    public bool conditionMeet;

    public UnityEvent _EVShakeDetect,_EVCondiShakeSuccess,_EVCondiShakeFalse;

    public float delayToReEnable;

    float lowPassFilterFactor;

    private Vector3 acceleration;
    private Vector3 deltaAcceleration;

    private float accelerometerUpdateInterval = 1.0f / 60.0f;  // Sensor's update interval
    private float lowPassKernelWidthInSeconds = 1.0f;  // Filter's strength
    private float shakeDetectionThreshold = 2.0f;      // Gesture's strength
    private Vector3 lowPassValue = Vector3.zero;

    void Start() {
        // Squared once so it can be compared with sqrMagnitude without a square root: 2 becomes 4.
        shakeDetectionThreshold *= shakeDetectionThreshold;
        lowPassValue = Input.acceleration;
        // With these defaults the factor is 1/60 ≈ 0.0167, so each frame moves the average about
        // 1.7% toward the new reading.
        lowPassFilterFactor = accelerometerUpdateInterval / lowPassKernelWidthInSeconds;
        shakeDetected = false;
    }

    void Update() {
        // Sampling stops while shakeDetected is true, so the average is not updated during that
        // time.
        if (!shakeDetected) {


            // Get the current acceleration in the loop !

            acceleration = Input.acceleration;


            lowPassValue = Vector3.Lerp(lowPassValue, acceleration, lowPassFilterFactor);
           
            // It's the same as
            // high-pass filter = current acceleration value - low-pass filter value :
            deltaAcceleration = acceleration - lowPassValue;

            // It's just detect strength of gesture :
            // If bigger than sqrThreshold :
            if (deltaAcceleration.sqrMagnitude >= shakeDetectionThreshold) {

                shakeDetected = true;

                if (_EVShakeDetect != null) {
                    _EVShakeDetect.Invoke();
                }

                //If delay is greater than 0, we ReEnable it
                if (delayToReEnable > 0) {
                    // The method is called by name, so renaming ReEnableDetect requires changing
                    // this string and the one in CallActiveShadetec.
                    Invoke("ReEnableDetect", delayToReEnable);
                }
            }
        }
    }

    public void ChangeMeetCondition(bool cdm) {

        conditionMeet = cdm;

    }

    public void CheckShakeWithCondi() {

        if (conditionMeet) {

            if (_EVCondiShakeSuccess != null) {

                _EVCondiShakeSuccess.Invoke();
            }

        } else {

            if (_EVCondiShakeFalse != null) {

                _EVCondiShakeFalse.Invoke();
            }

        }

    }

    void ReEnableDetect() {

        shakeDetected = false;

    }

    /// <summary>
    /// Passing true sets shakeDetected, which halts detection, and also clears the delay and
    /// cancels any pending re-enable; passing false resumes detection.
    /// </summary>
    public void CallActiveShadetec(bool toTurnOff = true) {

        shakeDetected = toTurnOff;

        if (toTurnOff) {

            delayToReEnable = 0f;
            CancelInvoke("ReEnableDetect");

        }

    } 

}
