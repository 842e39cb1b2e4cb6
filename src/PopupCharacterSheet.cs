/*
 * Shows the details of one Generator: its large icon, name, flavor text, a line saying what it
 * produces, its item slots and a stats table. Initialize fills the view and subscribes to producer
 * and item changes so the stats rebuild live, and ExecuteHide removes those subscriptions. The
 * stats are built as two parallel strings, names and values, with rows separated by <br> so they
 * line up across the left and right labels.
 */
using TMPro;
using UnityEngine;

public sealed class PopupCharacterSheet : Popup 
{
    [SerializeField] private SpriteRenderer CharacterSprite = default;
    [SerializeField] private TextMeshPro TitleLabel = default;
    [SerializeField] private TextMeshPro FlavorTextLabel = default;
    [SerializeField] private TextMeshPro DescriptionLabel = default;
    [SerializeField] private TextMeshPro StatsLabelLeft = default;
    [SerializeField] private TextMeshPro StatsLabelRight = default;
    [SerializeField] public ItemSlotsView ItemSlotViews = default;

    private Generator generator;
    public override bool allowAutoClose => true;

    /// <summary>
    /// Only ExecuteHide removes the subscriptions made here, so each Initialize needs a hide before
    /// the next one.
    /// </summary>
    public void Initialize(Generator generator)
    {
        this.generator = generator;
        CharacterSprite.sprite = generator.iconLarge;

        TitleLabel.text = generator.Name;
        FlavorTextLabel.text = generator.FlavorText;
        DescriptionLabel.text = GetDescriptionText();

        ItemSlotViews.Initialize(generator.itemSlots, true);
        Subscribe();

        UpdateStats();
    }

    public override void ExecuteHide()
    {
        base.ExecuteHide();

        Unsubscribe();
    }

    private void Subscribe()
    {
        generator.onAddRemoveProducers += UpdateStats;
        generator.itemSlots.onAddRemoveItem += UpdateStats;
    }

    private void Unsubscribe()
    {
        generator.onAddRemoveProducers -= UpdateStats;
        generator.itemSlots.onAddRemoveItem -= UpdateStats;
        ItemSlotViews.Unsubscribe();
    }

    private void UpdateStats()
    {
        string statNames = string.Empty;
        string statValues = string.Empty;

        // Item bonuses combined across all of the generator's slots.
        ItemProperties properties = generator.itemSlots.totalProperties;

        // Example: baseTickRate 1 and tickRate 0.5 give 200, shown as 200.0%.
        float speedMultiplicator = generator.generatorLevel.baseTickRate / generator.generatorLevel.tickRate * 100f;

        statNames += $"Number of {generator.Name}s:";
        statValues += $"{StringHelper.DoubleToIdleFormat(generator.totalProducers)}";

        //per resource production
        statNames += $"<br>Production per {generator.Name}:";
        // Shows base production plus the item addition, green if the addition is positive and red
        // if it is negative.
        statValues += $"{ColorIfNotZero(properties.ProductionAddition, $"<br>{StringHelper.DoubleToIdleFormat(generator.baseProduction + properties.ProductionAddition)}")}";

        //total resource production
        statNames += $"<br>Total Production:";
        string productionText = $"<br>{StringHelper.DoubleToIdleFormat(generator.GetProductionRate())}";
        // The multiplier decides the colour first; the addition colours the total only when the
        // multiplier is exactly 1.
        if (properties.ProductionMultiplicator != 1f)
        {
            productionText = ColorIfNotOne(properties.ProductionMultiplicator, productionText);
        }
        else if (properties.ProductionAddition != 0f)
        {
            productionText = ColorIfNotZero(properties.ProductionAddition, productionText);
        }
        statValues += productionText;

        //speed 
        statNames += $"<br>Speed:";
        // The colour follows the items' SpeedMultiplicator, not the computed percentage.
        statValues += $"{ColorIfNotOne(properties.SpeedMultiplicator, $"<br>{speedMultiplicator.ToString("F1")}%")}";

        //production stick
        string productionDuration = StringHelper.FormatTimeSpan(MathHelper.SecondsToTimeSpan(generator.productionTimer.CycleLength));
        statNames += $"<br>Production duration:";
        // Uses the same colour rule as speed, so a speed multiplier above 1 shows the duration in
        // green.
        statValues += $"{ColorIfNotOne(properties.SpeedMultiplicator, $"<br>{productionDuration}")}";

        //update text
        StatsLabelLeft.text = statNames;
        StatsLabelRight.text = statValues;
    }

    /// <summary>
    /// 0 leaves the text unchanged, a positive value colours it green and a negative value red.
    /// </summary>
    private string ColorIfNotZero(float value, string text)
    {
        if (value == 0)
        {
            return text;
        }
        else if (value > 0)
        {
            return StringHelper.SetColor(text, Color.green);
        }
        else
        {
            return StringHelper.SetColor(text, Color.red);
        }
    }

    private string ColorIfNotOne(float value, string text)
    {
        Assert(value > 0f);

        // Exactly 1 leaves the text unchanged, values between 0 and 1 colour it red, and
        // everything else colours it green.
        if (value == 1)
        {
            return text;
        }
        else if (value > 0f && value < 1f)
        {
            return StringHelper.SetColor(text, Color.red);
        }
        else
        {
            return StringHelper.SetColor(text, Color.green);
        }
    }

    private string GetDescriptionText()
    {
        string final = string.Empty;
        if (generator.IsProducingResource())
        {
            // Only BLOOD is named Blood; any other resource type is labelled Influence.
            final = $"Produces {((generator.ResourceToProduce == ResourceType.BLOOD) ? "Blood" : "Influence")} " +
                $"{StringHelper.ResourceIcon(generator.ResourceToProduce)}";
        }
        else
        {
            // Adds a plural s unless the production rate is exactly 1.
            final = $"Creates {generator.GeneratorToProduce.Name}{((generator.GetProductionRate() == 1d) ? string.Empty : "s")} " +
                $"{StringHelper.GetIcon(generator.GeneratorToProduce.Name)}";
        }

        return final;
    }
}
