/*
 * Picks the crypt sprite from the number of claimed seals and plays the upgrade animation each
 * time a seal completes. Initialize reads that count at once, so it must run after SealManager has
 * loaded.
 */
using UnityEngine;
using UnityEngine.UI;

public class CryptView : SceneSingleton<CryptView>
{
    const string cCryptUpgradeTrigger = "upgrade";

    [SerializeField]
    private SpriteRenderer CryptSpriteRenderer = default;

    [SerializeField]
    private Sprite[] CryptLevelSprites = default;

    [SerializeField]
    private Animator Animator = default;

    private void Awake()
    {
        AssertNotNull(CryptSpriteRenderer);
        AssertNotNull(Animator);
        Assert(CryptLevelSprites.Length > 0);
    }

    public void Initialize()
    {
        // The index is the completed count, which runs from 0 to the number of seals, so the array
        // needs one more sprite than there are seals.
        CryptSpriteRenderer.sprite = CryptLevelSprites[SceneSingleton<SealManager>.Instance.GetNumberOfCompletedSeals()];
        SceneSingleton<SealManager>.Instance.onSealCompleted += OnSealCompleted;
    }

    private void OnSealCompleted()
    {
        int completedSeals = SceneSingleton<SealManager>.Instance.GetNumberOfCompletedSeals();
        CryptSpriteRenderer.sprite = CryptLevelSprites[completedSeals];
        Animator.SetTrigger(cCryptUpgradeTrigger);
    }
}
