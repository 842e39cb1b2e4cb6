/*
 * Shows one dot per DragController page and fills the dot for the current page. Awake subscribes
 * SetPage to the controller's page-change event, then builds the dots through Initialize using the
 * Empty renderer as a template. SetPage swaps sprites taken from the Empty and Filled templates.
 */
using System.Collections.Generic;
using UnityEngine;

public class PageIndicator : GameBehavior {
    // PURPOSE : Visual indicator for dragging controller

    [SerializeField]
    private SpriteRenderer Empty;
    [SerializeField]
    private SpriteRenderer Filled;

    private int currentPage;
    private const float cIndicatorSeparation = 35;
    private List<SpriteRenderer> indicators = new List<SpriteRenderer>();

    public void Awake() {
        // Purpose : Initialize component and subscribe to event
        AssertNotNull(Empty);
        AssertNotNull(Filled);
        DragController dragController = SceneSingleton<DragController>.Instance;
        dragController.onPageChanged += this.SetPage;
        Initialize(dragController.NumberOfPages);
    }

    public void Initialize(int numberOfPages) {
        // PURPOSE : Place correct number of indicators
        float distToMiddle = -((numberOfPages - 1) * 0.5f *cIndicatorSeparation);
        for (int i = 0; i < numberOfPages; i++) {
            GameObject indicator = Instantiate(Empty.gameObject, transform);
            indicators.Add(indicator.GetComponent<SpriteRenderer>());
            indicator.transform.localPosition = new Vector3(indicator.transform.localPosition.x + distToMiddle, 0);
            distToMiddle += cIndicatorSeparation;
        }
    }

    public void SetPage(int page) {
        // PURPOSE : Set the indicator that is currenlty the active one
        Assert(page >= 0 && page <= indicators.Count);
        // The previously filled dot is cleared before the new one is filled; currentPage starts at
        // 0, so the first call clears the first dot.
        indicators[currentPage].sprite = Empty.sprite;
        indicators[page].sprite = Filled.sprite;
        currentPage = page;
    }

}
