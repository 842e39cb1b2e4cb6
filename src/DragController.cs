/*
 * Turns pointer drags on this object into horizontal paging across a fixed row of screen-wide
 * pages. It also has a vertical scroll with fling, but a constant switches that off. While the
 * pointer is down, the EventSystem drag callbacks move the transform directly. OnEndDrag picks the
 * target page and sets nextPagePositionX, and Update then eases the transform toward it or coasts
 * a vertical fling, but only while isDragging is false. Every move is passed to the
 * ParallaxBackground as a scroll value, and page changes go to onPageChanged as a zero-based
 * index.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

public class DragController : SceneSingleton<DragController>, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    /// <summary>
    /// A drag starts as undecided until the pointer has moved far enough from where it began; after
    /// that the direction stays fixed for the rest of the drag.
    /// </summary>
    private enum DragDirection { undecided, horizontal, vertical };

    /// <summary>
    /// Page numbers run from leftMostPage to rightMostPage, so -1 to 3 gives five pages. Listeners
    /// receive currentPageNumber minus leftMostPage, which is 0 to 4.
    /// </summary>
    private static readonly int rightMostPage = 3;
    private static readonly int leftMostPage = -1;
    /// <summary>
    /// This is compared against a squared distance, so the pointer must move about 4.5 world units
    /// in a straight line before a direction is chosen.
    /// </summary>
    private static readonly float cMinDistanceToInitializeDragSqr = 20f;
    /// <summary>
    /// Horizontal world-space distance from drag start to release that is needed to move one page.
    /// </summary>
    private static readonly float cMinDragDistanceToSwitchScreen = 100f;
    /// <summary>
    /// Width of one page in local units: page n rests at startPosition.x - n * 1280.
    /// </summary>
    private static readonly float cScreenWidth = 1280f;
    /// <summary>
    /// The top limit is the lower number of the two; the local y clamp range is -800 to 50.
    /// </summary>
    private static readonly float cMaxTopPosition = -800f;
    private static readonly float cMaxBottomPosition = 50f;
    /// <summary>
    /// Used as a Lerp factor each frame rather than as seconds: every Update covers 30% of the
    /// remaining distance.
    /// </summary>
    private static readonly float cSwitchAnimationDuration = 0.3f;
    /// <summary>
    /// Past the first or last page the content moves at most a fifth of the finger movement.
    /// </summary>
    private static readonly float cHorizontalDragLimitMultiplicator = 0.2f;
    private static readonly float cVerticalDragSpeedBrake = 0.9f;
    private static readonly float cVerticalDragLimit = 100f;
    /// <summary>
    /// These per-event deltas are averaged by GetAverageDirection to give the fling velocity on
    /// release.
    /// </summary>
    private static readonly int cDragQueueLength = 5; //dequeue when count is on this plus one
    /// <summary>
    /// While this is false, DecideDragDirection always picks horizontal, so the vertical drag and
    /// fling branches are not reached.
    /// </summary>
    private static readonly bool cIsVerticalDragEnabled = false;

    /// <summary>
    /// When false, the drag callbacks ignore input, but OnEndDrag still clears isDragging so Update
    /// goes back to easing.
    /// </summary>
    public bool IsEnabled { get; set; } = true;

    private Camera mainCamera;
    private Vector3 startPosition;
    private Vector3 inputStartPos;
    private Vector3 inputLastPos;
    private DragDirection dragDirection;
    /// <summary>
    /// Holds per-event movement deltas, not absolute positions.
    /// </summary>
    private Queue<Vector3> dragPositions = new Queue<Vector3>();
    private bool isDragging = false;
    /// <summary>
    /// Set only in OnEndDrag; until the first release it keeps its default of 0.
    /// </summary>
    private float nextPagePositionX;
    /// <summary>
    /// Starts at 0, one page to the right of leftMostPage, so Start reports it as page 1.
    /// </summary>
    private int currentPageNumber;
    private float verticalVelocity;
    /// <summary>
    /// 3 - (-1) + 1 = 5.
    /// </summary>
    public int NumberOfPages
    {
        get { return rightMostPage - leftMostPage + 1; }
    }
    private ParallaxBackground parallaxBG;
    private UnityEngine.EventSystems.EventSystem eventSystem;

    public delegate void OnPageChanged(int Page);
    public event OnPageChanged onPageChanged;
    

    void Awake()
    {
        mainCamera = Camera.main;
        // The local position at load defines page 0, and every page target is an x offset from it.
        startPosition = transform.localPosition;
        // UpdateParallaxBG calls into this directly, so a ParallaxBackground has to be in the
        // scene.
        parallaxBG = FindObjectOfType<ParallaxBackground>();
    }

    void Start()
    {
        UpdateParallaxBG();
        // Start runs after every Awake, so listeners that subscribe in Awake receive the initial
        // page.
        onPageChanged?.Invoke(currentPageNumber - leftMostPage);
    }

    void Update()
    {
        // While the pointer is down, the drag callbacks own the position and no easing or fling
        // runs.
        if (isDragging)
        {
            return;
        }

        if (System.Math.Abs(verticalVelocity) > 0f)
        {
            // Friction plus the out-of-bounds limiter, so a fling slows down and stops hard once
            // past cMaxTopPosition or cMaxBottomPosition.
            verticalVelocity *= cVerticalDragSpeedBrake * GetDragLimiterVertical(transform.localPosition.y);
            // Below 0.1 the velocity snaps to 0, so the next frame takes the easing branch and
            // clamps y back into range.
            if (System.Math.Abs(verticalVelocity) < 0.1f)
            {
                verticalVelocity = 0f;
            }
            transform.localPosition += new Vector3(0f, verticalVelocity);
        }
        else
        {
            // Target x comes from the current page and y is clamped into range, so a release
            // outside the vertical bounds springs back.
            Vector3 targetPos = new Vector3(nextPagePositionX, Mathf.Clamp(transform.localPosition.y, cMaxTopPosition, cMaxBottomPosition));
            // Once within 1 unit (squared distance below 1) it stops moving and skips the parallax
            // update, since Lerp alone would never land exactly.
            if ((targetPos - transform.localPosition).sqrMagnitude < 1f)
            {
                return;
            }

            // Example: 1000 units away, this frame moves 300, the next 210, then 147, and so on.
            var newPos = Vector3.Lerp(transform.localPosition, targetPos, cSwitchAnimationDuration);
            transform.localPosition = newPos;
        }

        UpdateParallaxBG();
    }

    public void OnBeginDrag(PointerEventData data)
    {
        if (!IsEnabled)
        {
            return;
        }

        // Reads Input.mousePosition rather than data.position and converts it to world space.
        inputStartPos = mainCamera.ScreenToWorldPoint(Input.mousePosition);
        inputLastPos = inputStartPos;
        dragDirection = DragDirection.undecided;
        // Cancels any fling still coasting from the previous drag.
        verticalVelocity = 0;
        // Cleared so the fling average reflects only this drag.
        dragPositions.Clear();
        isDragging = true;
    }

    public void OnDrag(PointerEventData data)
    {
        if (!IsEnabled)
        {
            return;
        }

        Vector3 inputCurrentPos = mainCamera.ScreenToWorldPoint(Input.mousePosition);
        // This is the delta since the previous drag event, not since the drag began.
        Vector3 dragVector = inputCurrentPos - inputLastPos;
        // Deltas are recorded even while the direction is undecided.
        UpdateDragPositions(dragVector);
        switch (dragDirection)
        {
            case DragDirection.undecided:
                // Nothing moves in undecided frames, so the movement before the direction is
                // chosen is never applied.
                DecideDragDirection(inputCurrentPos);
                break;
            case DragDirection.horizontal:
                // The limiter uses the finger's offset from the drag start to tell whether the
                // drag pushes past an edge page.
                transform.localPosition += new Vector3(dragVector.x, 0) * GetDragLimiterHorizontal(inputCurrentPos.x);
                break;
            case DragDirection.vertical:
                // The limiter is evaluated at the position this step would reach, so movement
                // shrinks as it goes further out of bounds.
                transform.localPosition += new Vector3(0, dragVector.y * GetDragLimiterVertical(transform.localPosition.y + dragVector.y));
                break;
            default:
                break;
        }

        inputLastPos = inputCurrentPos;
        UpdateParallaxBG();
    }

    private void UpdateDragPositions(Vector3 dragVector)
    {
        if (dragPositions.Count > cDragQueueLength)
        {
            dragPositions.Dequeue();
        }

        dragPositions.Enqueue(dragVector);
    }

    private void DecideDragDirection(Vector3 inputCurrentPos)
    {
        Vector3 diff = inputCurrentPos - inputStartPos;
        if (diff.sqrMagnitude < cMinDistanceToInitializeDragSqr)
        {
            return;
        }

        // When horizontal and vertical distances are equal, or vertical is disabled, the drag
        // counts as horizontal.
        dragDirection = Mathf.Abs(diff.x) < Mathf.Abs(diff.y) && cIsVerticalDragEnabled ? DragDirection.vertical : DragDirection.horizontal;
    }

    public void OnEndDrag(PointerEventData data)
    {
        // Cleared before the IsEnabled check so Update resumes even when dragging is disabled.
        isDragging = false;
        if (!IsEnabled)
        {
            return;
        }

        if (dragDirection == DragDirection.vertical)
        {
            // The mean y of the last few per-event deltas becomes the per-frame fling speed. The
            // queue always has at least one entry here, because the direction is only decided
            // after a delta has been queued.
            verticalVelocity = GetAverageDirection().y;
        }
        if(dragDirection == DragDirection.horizontal)
        {
            // Measures the whole drag. Example: dragging 150 units left gives diffX = -150 with
            // sign -1, so the page number goes up by one.
            float diffX = mainCamera.ScreenToWorldPoint(Input.mousePosition).x - inputStartPos.x;
            if (Mathf.Abs(diffX) > cMinDragDistanceToSwitchScreen)
            {
                currentPageNumber -= (int)Mathf.Sign(diffX);
                // When the clamp keeps the page unchanged at an edge, onPageChanged is still
                // raised with the same value.
                currentPageNumber = System.Math.Min(System.Math.Max(leftMostPage, currentPageNumber), rightMostPage);

                onPageChanged?.Invoke(currentPageNumber - leftMostPage);
            }
        }
        
        //always apply, because screen size could have been changed.
        nextPagePositionX = startPosition.x - (currentPageNumber * cScreenWidth);
    }

    /// <summary>
    /// Returns 1 except on an edge page while dragging outward. There the factor is (1 -
    /// offset/1280) * 0.2, where offset is measured from -(page * 1280): offset 0 gives 0.2, offset
    /// 640 gives 0.1, and 1280 gives 0.
    /// </summary>
    private float GetDragLimiterHorizontal(float currentXPos)
    {
        float multiplicator = 1f;
        float diffX = currentXPos - inputStartPos.x;
        // On the leftmost page a rightward drag (diffX > 0) pushes past the first page; on the
        // rightmost page a leftward drag does the same at the other end.
        if ((currentPageNumber == leftMostPage && diffX > 0) || (currentPageNumber == rightMostPage && diffX < 0))
        {
            float currentOffset = Mathf.Abs(transform.localPosition.x - -(currentPageNumber * cScreenWidth));
            multiplicator = (1 - currentOffset / cScreenWidth) * cHorizontalDragLimitMultiplicator;
        }

        return multiplicator;
    }

    private float GetVerticalOutOfBounds(float posY)
    {
        // Positive when above cMaxBottomPosition, negative when below cMaxTopPosition, and 0 in
        // between.
        float bottomDiff = Mathf.Max(0f, -cMaxBottomPosition + posY);
        // Example: posY -900 gives topDiff -100 and bottomDiff 0, so the result is -100.
        float topDiff = -Mathf.Max(0f, cMaxTopPosition - posY);
        return bottomDiff + topDiff;
    }

    private float GetDragLimiterVertical(float currentYPos)
    {
        float diff = GetVerticalOutOfBounds(currentYPos);

        // Falls off linearly with overshoot: 60 units past a bound gives 0.4, and 100 or more
        // gives 0.
        return Mathf.Max(0f, 1f - (Mathf.Abs(diff) / cVerticalDragLimit));
    }

    private Vector3 GetAverageDirection()
    {
        Vector3 av = Vector3.zero;
        foreach (var position in dragPositions)
        {
            av += position;
        }
        // Callers reach this only after at least one delta has been queued, so the count is never
        // zero here.
        av /= dragPositions.Count;

        return av;
    }

    private void UpdateParallaxBG()
    {
        // With pages -1 to 3, indexSpan is 4 and middle is -1.
        int indexSpan = rightMostPage - leftMostPage;
        float middle = -(leftMostPage + indexSpan * 0.5f);
        // Example: x = 0 (page 0) gives -1, x = -1280 (page 1) gives 0, and x = -3840 (page 3)
        // gives 2.
        float transformed = middle - (transform.localPosition.x / cScreenWidth);

        //*0.5f, because extra is only applied on one side
        float extra = cHorizontalDragLimitMultiplicator * 3;
        // The divisor is (4 + 0.6) * 0.5 = 2.3, so page 0 maps to about -0.43, page 1 to 0, and
        // page 3 to about 0.87.
        float scrollValue = transformed / ((indexSpan + extra) * 0.5f);
        parallaxBG.SetScrollValue(scrollValue);
    }
}
