/*
 * A requirement made of several sub-requirements. Its progress is their average, it counts as
 * completed only when all of them are, and initialize, start, end and sacrifice are passed down to
 * each child. Start subscribes to every child's progress and completion observables and End
 * removes them again, so the two must be paired. Descriptions and sacrifice texts join the
 * children's texts, each followed by a line break tag.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "RequirementMultiRequirement", menuName = "ScriptConfigurations/Requirement/RequirementMultiRequirement", order = 1)]
public class RequirementMultiRequirement : Requirement
{
    public Requirement[] requirements = default;

    public override void Initialize()
    {
        base.Initialize();

        foreach(Requirement requirement in requirements)
        {
            requirement.Initialize();
        }
    }

    public override void Start()
    {
        bool allCompleted = true;

        foreach (Requirement requirement in requirements)
        {
            requirement.progress.onChange += OnSubRequirementProgress;
            requirement.isCompleted.onChange += OnSubRequirementCompleted;
            // This early check reads progress before each child starts. UpdateCompleted below then
            // settles the final value from the children's completion flags.
            allCompleted &= requirement.progress >= 1.0f;
            requirement.Start();
        }

        if (allCompleted) { isCompleted.Assign(true); }

        // Recomputing here gives correct values even if no child event fires during Start.
        UpdateRequirement();
        UpdateCompleted();
    }

    public override void End()
    {
        foreach (Requirement requirement in requirements)
        {
            requirement.progress.onChange -= OnSubRequirementProgress;
            requirement.isCompleted.onChange -= OnSubRequirementCompleted;
            requirement.End();
        }
    }

    private void OnSubRequirementProgress(float progress)
    {
        UpdateRequirement();
    }

    private void OnSubRequirementCompleted(bool completed)
    {
        UpdateCompleted();
    }

    private void UpdateCompleted()
    {
        bool allCompleted = true;

        foreach (Requirement requirement in requirements)
        {
            // One incomplete child makes the whole requirement incomplete; with no children the
            // result is true.
            allCompleted &= requirement.isCompleted;
        }

        isCompleted.Assign(allCompleted);
    }

    private void UpdateRequirement()
    {
        float progress = 0.0f;

        foreach (Requirement requirement in requirements)
        {
            progress += requirement.progress;
        }

        // Each child has equal weight: progress of 0.5 and 1.0 gives 0.75.
        progress /= requirements.Length;

        this.progress.Assign(progress);
    }

    public override string GetDescription()
    {
        string description = string.Empty;

        foreach (Requirement requirement in requirements)
        {
            description += requirement.GetDescription() + "<br>";
        }

        return description;
    }

    public override Sprite GetIconSmall()
    {
        // A composite has no icon of its own; asking for one trips the assertion and returns null.
        GameBehavior.Assert(false);
        return null;
    }

    public override Sprite GetIconLarge()
    {
        GameBehavior.Assert(false);
        return null;
    }

    public override void Sacrifice()
    {
        foreach (Requirement requirement in requirements)
        {
            requirement.Sacrifice();
        }
    }

    public override string GetSacrificeText()
    {
        string description = string.Empty;

        foreach(Requirement requirement in requirements)
        {
            description += requirement.GetSacrificeText() + "<br>";
        }

        return description;
    }
}
