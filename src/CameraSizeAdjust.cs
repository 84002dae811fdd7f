/*
 * Scales the orthographic camera's half-height of 3.2 up on screens narrower than 1136:640, so the
 * full layout width stays visible.
 */
using UnityEngine;

public class CameraSizeAdjust : MonoBehaviour
{
    void Start()
    {
        var cam = GetComponent<Camera>();
        cam.orthographicSize = 3.2f;
        float width = Screen.width;
        float height = Screen.height;
        // A 1024 by 768 screen gives 1136/1024 × 768/640 ≈ 1.33, so the size becomes about 4.26.
        float k = 1136f / width * (height / 640f);
        if (k > 1)
        {
            cam.orthographicSize = cam.orthographicSize * k;
        }
    }
}
