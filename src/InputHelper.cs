/*
 * Detects quick single-finger swipes from Unity touch input and reports the last one through
 * Swiped and SwipeType. GameController calls Update once a frame, which clears Swiped and scans
 * that frame's touches.
 */
using UnityEngine;

public class InputHelper
{
    public bool Swiped { get; private set; }
    public Vector2 SwipeType = Vector2.zero;
    public bool Active;

    private Vector2 fingerStartPos = Vector2.zero;
    private float fingerStartTime;
    private float minSwipeDist = 50;
    private float maxSwipeTime = 0.5f;
    private bool gestureCapturing = false;

    public void Update()
    {
        if (Active)
        {
            // Swiped is cleared only while Active, so it is true just for the frame in which the
            // swipe ended. While inactive it keeps its last value.
            Swiped = false;
            CheckSwipeGesture();
        }
    }

    private void CheckSwipeGesture()
    {
        if (Input.touchCount > 0)
        {
            foreach (Touch touch in Input.touches)
            {
                switch (touch.phase)
                {
                    case TouchPhase.Began:
                        gestureCapturing = true;
                        fingerStartTime = Time.time;
                        // The start time and position are shared by all touches, so a new finger
                        // going down restarts the gesture.
                        fingerStartPos = touch.position;
                        break;

                    case TouchPhase.Canceled:
                        gestureCapturing = false;
                        break;

                    case TouchPhase.Ended:
                        float gestureTime = Time.time - fingerStartTime;
                        float gestureDist = (touch.position - fingerStartPos).magnitude;

                        // A swipe must end less than 0.5 s of Time.time after it began and travel
                        // more than 50 units of touch position.
                        if (gestureCapturing && gestureTime < maxSwipeTime && gestureDist > minSwipeDist)
                        {
                            Swiped = true;

                            Vector2 direction = touch.position - fingerStartPos;
                            // The larger axis wins. Example: a move of (120, -40) gives
                            // Vector2.right, and (30, -90) gives Vector2.down.
                            if (Mathf.Abs(direction.x) > Mathf.Abs(direction.y))
                            {
                                SwipeType = Vector2.right * Mathf.Sign(direction.x);
                            }
                            else
                            {
                                SwipeType = Vector2.up * Mathf.Sign(direction.y);
                            }

                            OTDebug.Message(SwipeType.ToString());
                        }
                        break;
                }
            }
        }
    }
}
