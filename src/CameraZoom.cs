/*
 * Eases an orthographic camera's size toward its starting size times zoomFactor.
 */
using UnityEngine;

public class CameraZoom : MonoBehaviour
{
    private float zoomFactor = 1;
    private float zoomSpeed = 5;

    private float originalSize;
    private Camera thisCamera;

    void Start()
    {

        thisCamera = this.GetComponent<Camera>();
        originalSize = thisCamera.orthographicSize;

    }

    void Update()
    {
        float target = originalSize * zoomFactor;
        if (target != thisCamera.orthographicSize)
        {
            // At zoomSpeed 5 and 60 fps, each frame closes about 8% of the remaining gap, so the
            // size approaches the target gradually.
            thisCamera.orthographicSize = Mathf.Lerp(thisCamera.orthographicSize, target, Time.deltaTime * zoomSpeed);
        }
    }

    void SetZoom(float zoomFactor)
    {
        this.zoomFactor = zoomFactor;
    }

}
