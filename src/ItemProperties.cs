/*
 * Holds the bonuses an item grants, with neutral defaults of 1 for multipliers and 0 for
 * additions, and builds a rich-text summary in ToString.
 */
using UnityEngine;

[System.Serializable]
public class ItemProperties
{
    // Remark: Don't forget to update the ToString function every time you add a Property
    public float ProductionMultiplicator = 1f;
    public float ProductionAddition = 0;
    public float SpeedMultiplicator = 1f;
    public int AdditionalItemSlot = 0;

    public override string ToString()
    {
        string description = string.Empty;
        // A line appears only for a non-zero value, so default multipliers of 1 still print, for
        // example "Production x 1<br>".
        description += ProductionMultiplicator != 0 ? "Production x " + ProductionMultiplicator + "<br>" : string.Empty;
        description += ProductionAddition != 0 ? "Production p. Vamp" + (ProductionAddition > 0 ? " +" : " ") + ProductionAddition + "<br>" : string.Empty;
        description += SpeedMultiplicator != 0 ? "Speed x " + SpeedMultiplicator + "<br>" : string.Empty;
        description += AdditionalItemSlot != 0 ? "Unlocks second item slot" : string.Empty;

        return description;
    }
}
