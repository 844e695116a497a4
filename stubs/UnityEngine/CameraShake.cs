// Stands in for the CameraShake plug-in (ThinksquirrelSoftware.Utilities): there is no screen to shake,
// so Shake does nothing.
using System;
using UnityEngine;

namespace ThinksquirrelSoftware.Utilities
{
    public class CameraShake : MonoBehaviour
    {
        public static void Shake(int numberOfShakes, Vector3 shakeAmount, Vector3 rotationAmount, float distance, float speed, float decay, float uiShakeModifier, bool multiplyByTimeScale, Action callback)
        {
        }
    }
}
