/*
 * Turns touch swipes into one of eight direction IDs sent to a StairDismount on the same object,
 * and draws each swipe as a white line that then fades out. Start caches the screen size from
 * GlobalAspectRatioGuiManager_C, finds the sibling StairDismount and LineRenderer, and starts one
 * fade. Update records each touch's start time and position on Began. On Ended it checks the time
 * and distance limits, then picks the direction from the dominant axis and from how far the other
 * axis moved as a fraction of the screen size. LineRendererFade runs as a coroutine and lowers the
 * line's alpha each frame until it reaches zero.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// This class manages the swipe actions along with the value min 
/// of pixel for the swipe. It is possibile to set the maximum swipe time along with the minimum distance for  
/// swipe and for diagonal swipe measure sensitivity.
/// </summary>
public class SwipeScript : MonoBehaviour
{
    #region Private Variables

    // Swipe detection variables
    private	float fingerStartTime = 0;
    private	Vector2 fingerStartPos = Vector2.zero;	
    private	bool isSwipe = false;
    private	bool isDiagonal = false;
    /// <summary>
    /// Measured in raw screen pixels, not scaled by the aspect-ratio size, so the same swipe covers
    /// a different share of the screen on different devices.
    /// </summary>
    private	float minSwipeDist = 50.0f;
    private	float maxSwipeTime = 0.5f;
    private float scaledWidth;
    private float scaledHeight;
    private Vector3 scale;
    private float originalWidth = 960;  // your mockup e.g. 960
    private float originalHeight = 640; // your mockup e.g. 640 
    private float percent = 100;
    /// <summary>
    /// Fractions of the scaled screen width and height that the minor axis must pass before a swipe
    /// counts as diagonal.
    /// </summary>
    public float diagonalPercentualX = 0.35f;
    public float diagonalPercentualY = 0.25f;

    public float lineRendererFadeSpeed;
    private LineRenderer lineRenderer;
    
    //Fight Phase Scripts
    StairDismount stairDismount;
    GlobalAspectRatioGuiManager_C globalAspectRatioGuiManager_C;
    #endregion
    #region Monobehaviour Functions
    
    void Start()
    {
        // Needs an object tagged UsefullScripts in the scene when Start runs. The returned width
        // and height are later used as divisors in Update.
        globalAspectRatioGuiManager_C = GameObject.FindGameObjectWithTag("UsefullScripts").GetComponent<GlobalAspectRatioGuiManager_C>();
        Vector2 correctAspectRatio = globalAspectRatioGuiManager_C.GetCorrectAspectRatio();
        scaledWidth = correctAspectRatio.x;
        scaledHeight = correctAspectRatio.y;

        stairDismount = GetComponent<StairDismount>();
        lineRenderer = GetComponent<LineRenderer>();
        lineRenderer.SetWidth(0.2f, 0.2f);

        // Fades the renderer to fully transparent so nothing is visible before the first swipe.
        StartCoroutine(LineRendererFade());
    }

    // Update is called once per frame
    void Update()
    {
        // Detect the interaction with the screen
        if (Input.touchCount > 0)
        {
            // All touches share one set of start fields, so a second finger's Began overwrites the
            // start time and position of a finger still on the screen.
            foreach(Touch touch in Input.touches)
            {
                switch (touch.phase) {
                    case TouchPhase.Began:
                        // this is a new touch
                        isSwipe = true;
                        isDiagonal = false;
                        fingerStartTime = Time.time;
                        fingerStartPos = touch.position;
                        break;

                    case TouchPhase.Canceled:
                        // The touch is being canceled
                        isSwipe = false;
                        isDiagonal = false;
                        break;

                    case TouchPhase.Ended:

                        float gestureTime = Time.time - fingerStartTime;
                        float gestureDist = (touch.position - fingerStartPos).magnitude;
                        // Multiplying by percent and then dividing by it cancels out, so each
                        // component is the displacement as a fraction of the screen. For example,
                        // dx = 300 with scaledWidth = 960 gives 0.3125.
                        Vector2 gesturePercentualDist = new Vector2(((touch.position.x - fingerStartPos.x) * percent / scaledWidth) / percent,
                                                                    ((touch.position.y - fingerStartPos.y) * percent / scaledHeight) / percent);

                        // Check for swipe
                        if (isSwipe && gestureTime < maxSwipeTime && gestureDist > minSwipeDist)
                        {
                            // The line is drawn only when a StairDismount is present. The
                            // direction calls below run without this check.
                            if (stairDismount)
                            {
                                lineRenderer.SetVertexCount(2);
                                lineRenderer.SetColors(Color.white, Color.white);
                                Vector3 lineRendererStart = new Vector3(fingerStartPos.x, fingerStartPos.y, 1.0f); //1.0f = distance from camera
                                Vector3 lineRendererEnd = new Vector3(touch.position.x, touch.position.y, 1.0f); //1.0f = distance from camera
                                // Both ends are projected through the fight camera at the same
                                // depth, so the line lies in one plane in front of that camera.
                                lineRenderer.SetPosition(0, stairDismount.fightCamera.ScreenToWorldPoint(lineRendererStart));
                                lineRenderer.SetPosition(1, stairDismount.fightCamera.ScreenToWorldPoint(lineRendererEnd));

                                // Starts a new fade from full alpha for the line just drawn.
                                StartCoroutine(LineRendererFade());
                            }

                            Vector2 distance = touch.position - fingerStartPos;
                            Vector2 singleAxisDirection = Vector2.zero;
                            Vector2 dualAxisDirection = Vector2.zero;
                            Vector2 result = Vector2.zero;

                            // Check if the swipe is horizontal
                            if (Mathf.Abs(distance.x) > Mathf.Abs(distance.y))
                            {
                                // if the swipe is horizontal and not diagonal than is a right or a left swipe
                                if(gesturePercentualDist.y > diagonalPercentualY)
                                {
                                    isDiagonal = true;
                                    singleAxisDirection = Vector2.right * Mathf.Sign(distance.x);
                                    dualAxisDirection = Vector2.up * Mathf.Sign(distance.y);
                                    result = new Vector2(singleAxisDirection.x, dualAxisDirection.y);
                                    
                                    if(result.x > 0)
                                        stairDismount.SwipeHappened(stairDismount.swipeUpRight_ID);
                                    else
                                        stairDismount.SwipeHappened(stairDismount.swipeUpLeft_ID);
                                }
                                else if (gesturePercentualDist.y < -diagonalPercentualY)
                                {
                                    isDiagonal = true;
                                    singleAxisDirection = Vector2.right * Mathf.Sign(distance.x);
                                    dualAxisDirection = Vector2.up * Mathf.Sign(distance.y);
                                    result = new Vector2(singleAxisDirection.x, dualAxisDirection.y);
                                    
                                    if (result.x > 0)
                                        stairDismount.SwipeHappened(stairDismount.swipeDownRight_ID);
                                    else
                                        stairDismount.SwipeHappened(stairDismount.swipeDownLeft_ID);
                                }
                                else
                                {
                                    result = Vector2.right * Mathf.Sign(distance.x);
                                    if (result.x > 0)
                                        stairDismount.SwipeHappened(stairDismount.swipeRight_ID);
                                    else
                                        stairDismount.SwipeHappened(stairDismount.swipeLeft_ID);
                                }
                            }
                            // the swipe is vertical
                            else
                            {
                                // In the vertical branch, the horizontal fraction is compared with
                                // diagonalPercentualX, so moving more than 35% of the width to the
                                // right makes the swipe diagonal. The sign of dy then chooses
                                // up-right or down-right.
                                if (gesturePercentualDist.x > diagonalPercentualX)
                                {
                                    isDiagonal = true;
                                    singleAxisDirection = Vector2.right * Mathf.Sign(distance.x);
                                    dualAxisDirection = Vector2.up * Mathf.Sign(distance.y);
                                    result = new Vector2(singleAxisDirection.x, dualAxisDirection.y);
                                    
                                    if (result.y != 0)
                                    {
                                        if (result.y > 0)
                                            stairDismount.SwipeHappened(stairDismount.swipeUpRight_ID);
                                        else
                                            stairDismount.SwipeHappened(stairDismount.swipeDownRight_ID);
                                    }
                                } 
                                else if (gesturePercentualDist.x < -diagonalPercentualX)
                                {
                                    isDiagonal = true;
                                    singleAxisDirection = Vector2.right * Mathf.Sign(distance.x);
                                    dualAxisDirection = Vector2.up * Mathf.Sign(distance.y);
                                    result = new Vector2(singleAxisDirection.x, dualAxisDirection.y);
                                    if (result.y != 0)
                                    {
                                        if(result.y > 0)
                                            stairDismount.SwipeHappened(stairDismount.swipeUpLeft_ID);
                                        else
                                            stairDismount.SwipeHappened(stairDismount.swipeDownLeft_ID);
                                    }
                                }
                                else 
                                {
                                    // Neither fraction passed its threshold, so only the sign of
                                    // dy matters and the result is a plain up or down swipe.
                                    result = Vector2.up * Mathf.Sign(distance.y);
                                    if (result.y != 0)
                                    {
                                        if (result.y > 0)
                                            stairDismount.SwipeHappened(stairDismount.swipeUp_ID);
                                        else 
                                            stairDismount.SwipeHappened(stairDismount.swipeDown_ID);
                                    }
                                }
                            }
                        }
                        break;
                }
            }
        }
    }
    #endregion

    #region My Functions

    /// <summary>
    /// Lowers alpha by lineRendererFadeSpeed per second, so a speed of 2 clears the line in about
    /// half a second. The loop ends only once alpha reaches zero or below, so the speed must be
    /// positive.
    /// </summary>
    IEnumerator LineRendererFade()
    {
        Color transparentLineColor = new Color(1.0f, 1.0f, 1.0f, 0.0f);
        float lineRendererAlpha = 1.0f;
        while (lineRendererAlpha > 0.0f)
        {
            // Scaling by Time.deltaTime makes the fade last the same time at any frame rate.
            lineRendererAlpha -= lineRendererFadeSpeed * Time.deltaTime;
            Color lineColor = new Color(1.0f, 1.0f, 1.0f, lineRendererAlpha);
            lineRenderer.SetColors(lineColor, lineColor);
            yield return null;
        }
        // The last loop step may leave alpha slightly negative. This sets it to exactly zero.
        lineRenderer.SetColors(transparentLineColor, transparentLineColor);
    }
    #endregion
}
