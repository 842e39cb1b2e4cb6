/*
 * Binds each seal view to the seal at the same index once SealManager reports initialization, so
 * the views array must match the seals in length and order.
 */
using UnityEngine;

public class SealViews : GameBehavior
{
    [SerializeField] private SealView[] Views = default;

    public void Awake()
    {
        // Subscribing in Awake catches the initialization that SealManager performs later, during
        // GameMaster's Start.
        SceneSingleton<SealManager>.Instance.isInitialized.onInitialize += Initialize;
    }

    public void Initialize(bool isInitialized)
    {
        Seal[] seals = SceneSingleton<SealManager>.Instance.GetSeals();
        Assert(seals.Length != 0);
        Assert(seals.Length == Views.Length);

        for (int i = 0; i < seals.Length; i++)
        {
            Views[i].Initialize(seals[i]);
        }
    }
}
