/*
 * Mission asset for one seal. It adds display data, an activated flag, and a sacrifice step that
 * forwards to its requirement.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Seal", menuName = "ScriptConfigurations/Seal", order = 1)]
public class Seal : Mission
{
    public string Name;
    public Observable<bool> activated { get; private set; } = new Observable<bool>();
    public Sprite NumberSprite;
    public Sprite SealColorSprite;
    public Color Color;
    public string SacrificeText => Requirement.GetSacrificeText();
    public bool UnlocksItemSlot;
    public int SealNumber;

    public void Initialize()
    {
        base.Initialize();
        // Each initialization resets activated to false; SealManager then activates the current
        // seal.
        activated.Initialize(false);
    }

    public void SacrificeRequirement()
    {
        Requirement.Sacrifice();
    }

    public override int GetHashCode()
    {
        // SealManager uses SealNumber as the key for this seal's claimed flag in its save model,
        // so each seal needs a distinct number.
        return SealNumber;
    }
}
