/*
 * Animates a door's Y-axis rotation between two angles and supplies the quaternion blending it
 * uses. Rotate is a coroutine: each frame it adds Time.deltaTime and turns elapsed time into a
 * 0-to-1 fraction of a run lasting 1/Speed seconds. It shapes that fraction with an ease-in-out
 * curve and writes a blend of the start and end rotations, each composed with a fixed Y offset.
 * Lerp and Slerp share ScalarMultiply and Add, and both can negate the first quaternion to take
 * the shorter arc.
 */
namespace BelvoNix
{
    using System.Collections;
    using UnityEngine;

    public class RotationTools : MonoBehaviour
    {
        public static IEnumerator Rotate(GameObject door, float StartAngle, float EndAngle, float Speed, bool UnityConvention, float Offset, bool ShortestWay)
        {
            Quaternion StartRotation = new Quaternion();
            Quaternion EndRotation = new Quaternion();
            Quaternion RotationOffset = Quaternion.Euler(0f, Offset, 0f);

            AnimationCurve curve = AnimationCurve.EaseInOut(0f, 0f, 1f, 1f);
            float TimeProgression = 0;

            // When UnityConvention is false the angles are negated, so the same positive value
            // turns the opposite way around Y.
            if (UnityConvention == true)
            {
                StartRotation = Quaternion.Euler(0f, StartAngle, 0f);
                EndRotation = Quaternion.Euler(0f, EndAngle, 0f);
            }
            else
            {
                StartRotation = Quaternion.Euler(0f, -StartAngle, 0f);
                EndRotation = Quaternion.Euler(0f, -EndAngle, 0f);
            }

            // With Speed 2 the loop runs for about 0.5 seconds. Clamp01 caps the last frame's
            // fraction at 1, so the final pose is the end rotation even when elapsed time
            // overshoots.
            while (TimeProgression <= 1 / Speed)
            {
                TimeProgression += Time.deltaTime;
                float RotationProgression = Mathf.Clamp01(TimeProgression / (1 / Speed));
                float RotationCurveValue = curve.Evaluate(RotationProgression);
                door.transform.rotation = RotationTools.Lerp(StartRotation * RotationOffset, EndRotation * RotationOffset, RotationCurveValue, ShortestWay);
                yield return null;
            }
        }

        public static Quaternion Lerp(Quaternion p, Quaternion q, float t, bool shortWay)
        {
            Quaternion result;
            if (shortWay == true)
            {
                float dot = Quaternion.Dot(p, q);
                // q and -q describe the same rotation, so negating p when the dot product is
                // negative makes the blend follow the shorter arc.
                if (dot < 0.0f)
                {
                    return Lerp(ScalarMultiply(p, -1.0f), q, t, true);
                }
            }
            // Blends each of the four components linearly, with no renormalization.
            result.x = p.x * (1 - t) + q.x * t;
            result.y = p.y * (1 - t) + q.y * t;
            result.z = p.z * (1 - t) + q.z * t;
            result.w = p.w * (1 - t) + q.w * t;
            return result;
        }

        public static Quaternion Slerp(Quaternion p, Quaternion q, float t, bool shortWay)
        {
            float dot = Quaternion.Dot(p, q);
            if (shortWay == true && dot < 0.0f)
            {
                return Slerp(ScalarMultiply(p, -1.0f), q, t, true);
            }
            // Half the arc between the two rotations; the sine weights below follow the standard
            // spherical interpolation formula.
            float angle = Mathf.Acos(dot);

            Quaternion p1 = ScalarMultiply(p, Mathf.Sin((1 - t) * angle));
            Quaternion p2 = ScalarMultiply(q, Mathf.Sin(t * angle));

            float length = 1 / Mathf.Sin(angle);
            return ScalarMultiply(Add(p1, p2), length);
        }

        public static Quaternion ScalarMultiply(Quaternion input, float scalar)
        {
            return new Quaternion(input.x * scalar, input.y * scalar, input.z * scalar, input.w * scalar);
        }
        public static Quaternion Add(Quaternion p, Quaternion q)
        {
            return new Quaternion(p.x + q.x, p.y + q.y, p.z + q.z, p.w + q.w);
        }
    }
}
