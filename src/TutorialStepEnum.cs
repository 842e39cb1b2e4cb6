/// <summary>
/// Tutorial steps counted up from NONE = 0; COUNT is 13, the number of steps including NONE.
/// </summary>
public enum TutorialStepEnum : int {
    NONE = 0,
    INVENTORY_VISIBLE,
    SCENE_SWIPE_IN,
    MINION_SPEED_ACTIVE,
    ADEPT_VISIBLE,
    DUKE_VISIBLE,
    PRINCE_VISIBLE,
    SWIPING_ENABLED,
    MENU_BAR_VISIBLE,
    BOOST_BUTTON_UNLOCKED,
    INFLUENCE_UNLOCKED,
    MERCHANT_BUTTON_UNLOCKED,
    GAME_START,
    COUNT
}
