/*
 * Drives the game's lifecycle. On Start it loads every manager in a fixed order, gives starting
 * resources to a fresh save, and applies offline earnings for the time since the last saved
 * timestamp. Each frame it advances the autosave timer and global boosts, and treats a real-time
 * gap of ten seconds or more between frames as offline time. Saving stamps the current time into
 * the model and then writes this object, the player inventory, panels and boosts. Reset wipes
 * saves and static state, then reloads the active scene.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameMaster : SceneSingleton<GameMaster>, ISaveable<GameMasterModel>
{
    private const float cAutoSaveFrequency = 2.0f;

    private static readonly TimeSpan cMaxOfflineTime = new TimeSpan(24, 0, 0);

    [SerializeField]
    private bool WipeSaveFileOnStart = default;

    [SerializeField]
    private bool DisableTutorial = default;

    [SerializeField]
    [Space]
    double StartingBlood = 100.0;

    [SerializeField]
    double StartingInfluence = 1000.0;

    [Space]
    Timer autoSaveTimer;

    const double cOfflineEarningTriggerTime = 10;
    double lastUpdateTime = 0;

    public Observable<bool> isInitialized = new Observable<bool>();

    public GameMasterModel model { get; private set; }

    public bool isChangeResistant => false;

    private void Awake()
    {
        // Save is subscribed to the timer's cycle event, and the timer is forwarded by frame time
        // in Update.
        autoSaveTimer = new Timer(cAutoSaveFrequency);
        autoSaveTimer.onCycleComplete += Save;
        autoSaveTimer.IsActive = true;
    }

    private void Start()
    {
        lastUpdateTime = Time.realtimeSinceStartup;
        InitializeAndLoadGame();
    }

    private void Update()
    {
        autoSaveTimer.Forward(Time.deltaTime);
        Singleton<BoostManager>.Instance.Forward(Time.deltaTime);

        // Real time is used here, not frame time, so a pause or suspension is caught: a 30-second
        // gap applies 30 seconds of offline earning, while gaps under ten seconds are ignored.
        double timePassed = Time.realtimeSinceStartup - lastUpdateTime;

        if(timePassed >= cOfflineEarningTriggerTime)
        {
            Singleton<OfflineEarning>.Instance.ApplyOfflineEarning(timePassed);
        }

        lastUpdateTime = Time.realtimeSinceStartup;
    }

    public void Save(double restTime)
    {
        try
        {
            // This binary timestamp is what InitializeAndLoadGame later subtracts from the current
            // time.
            model.timeStamp = System.DateTime.Now.ToBinary();
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
            Assert(model.timeStamp != 0);
        }

        SaveHelper.Save(this);
        SaveHelper.Save(Singleton<PlayerInventory>.Instance);
        SceneSingleton<PanelManager>.Instance.Save();
        Singleton<BoostManager>.Instance.Save();
    }

    public void InitializeAndLoadGame()
    {
        if (WipeSaveFileOnStart) { SaveHelper.WipeAllSaves(); }

        // The model loads first because its timestamp drives the offline earning below. The later
        // calls depend on their order; for example, SealManager loads before CryptView reads its
        // completed seal count.
        model = SaveHelper.Load(this);

        Singleton<PlayerInventory>.Instance.Load();
        SceneSingleton<GameOptions>.Instance.LoadAndInitialize();
        Singleton<TrackingManager>.Instance.Initialize();
        Singleton<ItemInventory>.Instance.LoadAndInitialize();
        SceneSingleton<PanelManager>.Instance.Initialize();
        SceneSingleton<TutorialManager>.Instance.LoadAndInitialize(DisableTutorial);
        Singleton<BoostManager>.Instance.Load();
        SceneSingleton<MissionManager>.Instance.LoadAndInitialize();
        SceneSingleton<SealManager>.Instance.LoadAndInitialize();
        SceneSingleton<CryptView>.Instance.Initialize();
        SceneSingleton<Merchant>.Instance.LoadAndInitialize();
        Singleton<ServiceNotification>.Instance.LoadAndInitialize();

        // Both resources at zero is taken as a new game.
        if (Singleton<PlayerInventory>.Instance.Blood.Amount == 0 && Singleton<PlayerInventory>.Instance.Influence.Amount == 0)
        {
            Singleton<PlayerInventory>.Instance.Blood = new Resource(ResourceType.BLOOD, StartingBlood);
            Singleton<PlayerInventory>.Instance.Influence = new Resource(ResourceType.INFLUENCE, StartingInfluence);
        }

        TimeSpan timeOffline = new TimeSpan();
        // A zero timestamp means there was no earlier save, so no offline earning is applied.
        if (model.timeStamp != 0)
        {
            try
            {
                timeOffline = DateTime.Now.Subtract(DateTime.FromBinary(model.timeStamp));
                // Offline time is capped at 24 hours: a 30-hour absence earns as 24.
                if(timeOffline > cMaxOfflineTime) { timeOffline = cMaxOfflineTime; }
            }
            catch (Exception e)
            {
                Debug.Log(e.Message);
            }

            Singleton<OfflineEarning>.Instance.ApplyOfflineEarning(timeOffline.TotalSeconds);
        }

        // EventWrapper.TriggerEvents runs only after every manager has loaded, and isInitialized
        // is set last.
        EventWrapper.TriggerEvents();
        isInitialized.Assign(true);
    }

    public void Reset()
    {
        SaveHelper.WipeAllSaves();
        SceneSingleton<MissionManager>.Instance.ResetGame();
        SceneSingleton<SealManager>.Instance.ResetGame();
        // Singletons, observables and event wrappers are cleared before the reload so their state
        // does not carry into the new scene.
        SingletonManager.ResetSingletons();
        ObservableBase.ResetObservables();
        EventWrapper.Reset();
        Destroy(gameObject);
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public string GetSaveFileName()
    {
        return "GameMaster";
    }
}
