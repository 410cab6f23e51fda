// Stand-in for the standard MotionBlur camera image effect that CameraScript drives: it keeps the
// blur amount and draws nothing.
using UnityEngine;

public class MotionBlur : MonoBehaviour
{
	public float blurAmount = 0.8f;
}
