/*
 * Polls the accelerometer each frame for the one orientation chosen in INeedToCheck. It sets the
 * matching flag and fires that orientation's event, or clears the flag and fires _TriggerNormal.
 * Events repeat on every frame the state holds, not only when it changes, and ChangeNeedCheck can
 * stop the polling.
 */
using UnityEngine;
using UnityEngine.Events;

public class PL_Rotation : MonoBehaviour {

    public enum CheckingType { UpsideDown = 0, Degree90CCW = 1, FaceDown = 2 };

    public CheckingType INeedToCheck;

    public bool needCheckRotation = true;

    public bool imUpsideDown, im90ccw,imfacedown;
    public UnityEvent _TriggerUpsideDown, _Trigger90CCW,_TriggerFaceDown, _TriggerNormal;

    public void ChangeNeedCheck(bool ntc) {

        needCheckRotation = ntc;

    }

    void Update() {

        if (needCheckRotation) {

            Vector3 a = Input.acceleration;

            #region UpSideDown
            if (INeedToCheck == CheckingType.UpsideDown) {

                // Upside down is taken as y between 0.8 and 1.2, about one g along positive y with
                // a 0.2 margin.
                if (a.y <= 1.2f && a.y >= 0.8f) {

                    imUpsideDown = true;

                    if (_TriggerUpsideDown != null) {

                        _TriggerUpsideDown.Invoke();
                    }

                } else {

                    imUpsideDown = false;

                    if (_TriggerNormal != null) {

                        _TriggerNormal.Invoke();
                    }


                }
            }
            #endregion

            #region Rotate90ccw
            else if (INeedToCheck == CheckingType.Degree90CCW) {

                // The device must read x near -1 and y near 0, each within 0.2.
                if (a.y <= 0.2f && a.y >= -0.2f && a.x <= -0.8f && a.x >= -1.2f) {

                    im90ccw = true;

                    if (_Trigger90CCW != null) {

                        _Trigger90CCW.Invoke();
                    }

                } else {

                    im90ccw = false;

                    if (_TriggerNormal != null) {

                        _TriggerNormal.Invoke();
                    }

                }
            }
            #endregion
            
            #region FaceDown
            else if (INeedToCheck ==  CheckingType.FaceDown) {

                // Face down is z between 0.8 and 1.2, about one g along positive z.
                if (a.z <= 1.2f && a.z >= 0.8f) {

                    imfacedown = true;

                    if (_TriggerFaceDown != null) {

                        _TriggerFaceDown.Invoke();
                    }

                } else {

                    imfacedown = false;

                    if (_TriggerNormal != null) {

                        _TriggerNormal.Invoke();
                    }

                }

            }
            #endregion


        }



    }
}
