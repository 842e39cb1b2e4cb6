/*
 * Runs the seals as a chain in array order. The number of claimed rewards decides which seal is
 * active, and claiming one ends it and starts the next. Claimed flags are saved per seal number,
 * restored on load, and also set how many item slots are unlocked. onSealCompleted fires after
 * each activation change, including the first one on load.
 */
using UnityEngine;

public class SealManager : SceneSingleton<SealManager>, ISaveable<SealManagerModel>
{
    [SerializeField]
    private Seal[] Seals = default;

    public Observable<bool> isInitialized { get; private set; } = new Observable<bool>();
    public Observable<int> unlockedItemSlots { get; private set; } = new Observable<int>();

    public event System.Action onSealCompleted;

    public SealManagerModel model { get; private set; }

    public bool isChangeResistant => false;

    private void Awake()
    {
        unlockedItemSlots.Initialize(1);
    }

    public void LoadAndInitialize()
    {
        model = SaveHelper.Load(this);

        for(int i = 0; i < Seals.Length; i++)
        {
            Seals[i].Initialize();

            int hash = Seals[i].GetHashCode();
            // Seals missing from the save are added as unclaimed, so new seals fit an older save.
            if (!model.sealRewardsClaimed.ContainsKey(hash))
            {
                model.sealRewardsClaimed.Add(hash, false);
            }

            Seals[i].rewardClaimed = model.sealRewardsClaimed[hash];
        }

        SetActivatedSeal();
        UpdateUnlockedItemSlots();
        isInitialized.Initialize(true);
    }

    private void UpdateUnlockedItemSlots()
    {
        int unlockedSlots = 1;

        // Seals are assumed to be claimed in order, so only the first N are checked. For example,
        // three claimed seals, of which only the second unlocks a slot, give 2 slots.
        for(int i = 0; i < GetNumberOfCompletedSeals(); i++)
        {
            if (Seals[i].UnlocksItemSlot)
            {
                unlockedSlots += 1;
            }
        }

        unlockedItemSlots.Assign(unlockedSlots);
    }

    private void SetActivatedSeal()
    {
        int completedSeals = GetNumberOfCompletedSeals();

        // With N claimed seals, index N-1 is the seal just finished and index N is the next one.
        // At 2 claimed, index 1 is deactivated and ended and index 2 is started. On load the
        // previous seal is ended as well.
        if (completedSeals > 0)
        {
            Seals[completedSeals - 1].activated.Assign(false);
            Seals[completedSeals - 1].onRewardClaimed -= OnRewardClaimed;
            Seals[completedSeals - 1].End();
        }

        // After the last seal, no new one starts.
        if (completedSeals < Seals.Length)
        {
            Seals[completedSeals].Start();
            Seals[completedSeals].activated.Assign(true);
            Seals[completedSeals].onRewardClaimed += OnRewardClaimed;
        }

        onSealCompleted?.Invoke();
    }

    private void OnRewardClaimed()
    {
        int completedSeals = GetNumberOfCompletedSeals();
        // The count already includes the new claim, so index count-1 is the seal that was just
        // claimed.
        model.sealRewardsClaimed[Seals[completedSeals - 1].GetHashCode()] = true;
        SaveHelper.Save<SealManagerModel>(this);

        SetActivatedSeal();
        UpdateUnlockedItemSlots();

        // After the final seal's claim, a congratulation popup and the game-complete tracking call
        // follow after a three-second delay.
        if(completedSeals == Seals.Length)
        {
            LeanTween.delayedCall(3.0f, () => 
            {
                SceneSingleton<PopupManager>.Instance.ShowPopup<PopupGeneric>().Initialize("Congratulations!", 
                "You completed the BETA of <br> IDLE VAMPIRE EMPIRE! <br> You resurrected Count \"Victor Graves\" Dracula and took over London. <br> Stay tuned for further updates to conquer the whole World! <br> THANK YOU FOR PLAYING!<br> ");
                Singleton<TrackingManager>.Instance.OnGameComplete();
            });
        }
    }

    public int GetNumberOfCompletedSeals()
    {
        int completedSeals = 0;

        foreach (Seal seal in Seals)
        {
            // This counts claimed rewards, not completed requirements.
            if(seal.rewardClaimed) { completedSeals += 1; }
        }

        return completedSeals;
    }

    public Seal[] GetSeals()
    {
        return Seals;
    }

    public void ResetGame()
    {
        foreach(Seal seal in Seals)
        {
            seal.End();
        }
    }

    public string GetSaveFileName()
    {
        return "SealManager";
    }
}
