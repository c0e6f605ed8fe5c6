/*
 * Drives the sniper zoom from an on-screen vertical slider that bends sideways as it moves. Awake
 * turns the slider rectangles from percentages into the aspect-corrected size and caches the
 * camera and player scripts. OnGUI draws the slider under a matrix scaled from 960×640, moves this
 * camera along its local z, and maps the value to field of view and cursor scale. LateUpdate tells
 * SwipeRotation whether the touch whose id TouchLogic holds in fingerIdR is over the slider area.
 */
using UnityEngine;

public class Sniper_SliderZoomController : MonoBehaviour {
    private float scaledWidth;
    private float scaledHeight;
    private Vector3 scale;
    public GUISkin sniperSliderSkin;
    /// <summary>
    /// Current slider position, read by both slider draws and by the zoom maths.
    /// </summary>
    public float hSliderValue;
    private Rect sliderBackgroundRectangle;
    public float sliderBackgroundRectangleX;
    public float sliderBackgroundRectangleY;
    public float sliderBackgroundRectangleWidth;
    public float sliderBackgroundRectangleHeight;
    private Rect sliderRectangle;
    public float sliderRectangleX;
    public float sliderRectangleY;
    public float sliderRectangleWidth;
    public float sliderRectangleHeight;
    public float sliderMinValue;
    public Texture sliderBackGroundTexture;
    private Transform _transform;
    private Camera zoomCamera;
    public Transform cursorPointer;
    private TouchLogic touchLogic;
    private SwipeRotation swipeRotation;
    private GlobalAspectRatioGuiManager_C globalAspectRatioGuiManager_C;
    public float sliderValue;
    private float positionValue;
    public float fovValue;
    public float scaleValue;
    public float percentage;
    public float curvatureValue = -0.0175f;
    public float sliderAngle = 30;
    public float sliderMaxValue = 180;
    public float minFov = 5;
    public float maxFov = 13;
    public float minCursorScale = 1.037071f;
    public float maxCursorScale = 2.717081f;
    private float originalWidth = 960;  // define here the original resolution
    private float originalHeight = 640; // you used to create the GUI contents 
    private float percent = 100f;       // you used to calculate the rectangle parameters
    private bool canShow = true;
    private Vector2 sliderRanges = new Vector2(1, 100);
    /// <summary>
    /// Divisors applied to screen size: a touch counts as on the slider only past width/1.15 and
    /// above height/2. Touch y grows upward, so this is the upper-right area; on a screen 1920
    /// wide, x must exceed about 1669.6.
    /// </summary>
    private Vector2 limitsForSlider = new Vector2(1.15f, 2);

    void Awake() {
        globalAspectRatioGuiManager_C = GameObject.FindGameObjectWithTag("UsefullScripts").GetComponent<GlobalAspectRatioGuiManager_C>();
        Vector2 correctAR = globalAspectRatioGuiManager_C.GetCorrectAspectRatio();
        scaledWidth = correctAR.x;
        scaledHeight = correctAR.y;
        _transform = transform;
        zoomCamera = GetComponent<Camera>();

        // Rectangles are set as percentages of the aspect-corrected size: sliderRectangleX 80 with
        // scaledWidth 960 gives x = 80/100 × 960 = 768. They are computed once in Awake, so later
        // changes to these fields have no effect.
        sliderRectangle = new Rect(
            sliderRectangleX / percent * scaledWidth,
            sliderRectangleY / percent * scaledHeight,
            sliderRectangleWidth / percent * scaledWidth,
            sliderRectangleHeight / percent * scaledHeight);

        sliderBackgroundRectangle = new Rect(
            sliderBackgroundRectangleX / percent * scaledWidth,
            sliderBackgroundRectangleY / percent * scaledHeight,
            sliderBackgroundRectangleWidth / percent * scaledWidth,
            sliderBackgroundRectangleHeight / percent * scaledHeight);

        touchLogic = GameObject.FindGameObjectWithTag("Player").GetComponent<TouchLogic>();
        swipeRotation = GameObject.FindGameObjectWithTag("Player").GetComponent<SwipeRotation>();
    }

    private void OnGUI() {
        GUI.skin = sniperSliderSkin;

        // The GUI matrix scales everything from the 960×640 design size: on a 1920×1280 screen the
        // scale is (2, 2), so a rect at x 768 is drawn at 1536.
        scale.x = Screen.width / originalWidth;
        scale.y = Screen.height / originalHeight;
        scale.z = 1.0f;
        var svMat = GUI.matrix;
        // this is the core of it. create a matrix that transforms GUI accordingly
        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);

        if (canShow) {
            GUI.DrawTexture(sliderBackgroundRectangle, sliderBackGroundTexture);
            // The slider's x shifts with its own value: with curvatureValue −0.0175 and
            // sliderAngle 30, a value of 90 gives sin(−1.575) ≈ −1.0, so it moves about 30 units
            // left.
            hSliderValue = GUI.VerticalSlider(new Rect(sliderRectangle.x + (Mathf.Sin(hSliderValue * curvatureValue) * sliderAngle), sliderRectangle.y, sliderRectangle.width, sliderRectangle.height),
                hSliderValue, sliderMinValue, sliderMaxValue);
            // A second slider with the same rectangle and value supplies this transform's local z,
            // so the camera's depth follows the slider.
            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y,
                GUI.VerticalSlider(new Rect(sliderRectangle.x + (Mathf.Sin(hSliderValue * curvatureValue) * sliderAngle), sliderRectangle.y, sliderRectangle.width, sliderRectangle.height),
                hSliderValue, sliderMinValue, sliderMaxValue));


            // With sliderMaxValue 180 and a value of 180, percentage is 1.4 − 1 = 0.4, giving fov
            // 5 + 0.4 × 8 = 8.2 and cursor scale about 1.709.
            percentage = 1.4f - (sliderMaxValue / hSliderValue);
            fovValue = minFov + percentage * (maxFov - minFov); ;
            scaleValue = minCursorScale + percentage * (maxCursorScale - minCursorScale); ;
            // Field of view and cursor scale come from the same percentage, so the cursor size
            // keeps in step with the zoom.
            zoomCamera.fieldOfView = fovValue;
            cursorPointer.localScale = new Vector3(scaleValue, scaleValue, scaleValue);//1.037071f - 2.717081f
        }
    }

    /// <summary>
    /// Sets usingSniperZoomSlider only while the tracked touch is in the upper-right area, and
    /// clears it for any other position or when fingerIdR is −1. With no touches at all, the flag
    /// keeps its last value.
    /// </summary>
    void LateUpdate() {
        if (Input.touchCount > 0) {
            if (touchLogic.fingerIdR != -1) {
                if (Input.GetTouch(touchLogic.fingerIdR).position.x > (Screen.width / limitsForSlider.x)) {
                    if (Input.GetTouch(touchLogic.fingerIdR).position.y > (Screen.height / limitsForSlider.y)) {
                        if (!swipeRotation.usingSniperZoomSlider) {
                            swipeRotation.usingSniperZoomSlider = true;
                        }
                    } else {
                        if (swipeRotation.usingSniperZoomSlider) {
                            swipeRotation.usingSniperZoomSlider = false;
                        }
                    }
                } else {
                    if (swipeRotation.usingSniperZoomSlider) {
                        swipeRotation.usingSniperZoomSlider = false;
                    }
                }
            } else {
                if (swipeRotation.usingSniperZoomSlider) {
                    swipeRotation.usingSniperZoomSlider = false;
                }
            }
        }
    }

    /// <summary>
    /// While hidden, OnGUI still sets the skin and matrix but draws nothing and leaves fov and
    /// cursor scale unchanged.
    /// </summary>
    public void SetShowing(bool _show) {
        canShow = _show;
    }
}
