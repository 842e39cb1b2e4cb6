/// <summary>
/// How far a panel's building is built, from the number of its unlocked generators.
/// </summary>
public enum BuildingLevel
{
	UnlockedLand,
	BasicBuilding,
	AdvancedBuilding,
	ExpandedBuilding,
	FullExpandedBuilding
}
