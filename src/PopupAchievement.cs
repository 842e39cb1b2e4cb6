/*
 * Fills a vertical layout with one view per mission whose reward is still unclaimed, once the game
 * reports initialization. Afterwards it keeps the container's height matched to the number of
 * missions still unclaimed as rewards get claimed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public sealed class PopupAchievement : Popup 
{
    [SerializeField] private VerticalLayoutGroup Container = default;
    [SerializeField] private AchievementView AchievmentViewPrefab = default;

    public override bool allowAutoClose => true;

    void Start()
    {
        // The lambda ignores the value it receives and calls Initialize every time isInitialized
        // raises onChange.
        GameMaster.Instance.isInitialized.onChange += initialized => Initialize();
    }

    private void Initialize()
    {
        MissionList missions = MissionManager.Instance.GetMissions();
        for (int i = 0; i < missions.Count; i++)
        {
            if (missions[i].rewardClaimed)
            {
                continue;
            }

            AchievementView view = Instantiate(AchievmentViewPrefab, Container.transform);
            view.Initialize(missions[i]);
            // Claiming a reward triggers a resize; this code does not remove the view itself.
            missions[i].onRewardClaimed += ResizeContainer;
        }

        ResizeContainer();
    }

    private void ResizeContainer()
    {
        List<Mission> missions = MissionManager.Instance.GetMissionsWithUnclaimedReward();
        // Example: 3 unclaimed missions, a prefab 100 high and spacing 10 give a height of 330.
        float height = missions.Count * (AchievmentViewPrefab.GetComponent<RectTransform>().sizeDelta.y + Container.spacing);
        Container.GetComponent<RectTransform>().sizeDelta = new Vector2(Container.GetComponent<RectTransform>().sizeDelta.x, height);
    }
}
