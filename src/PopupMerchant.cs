/*
 * Merchant popup with no behavior beyond the base class; showing another popup closes it.
 */
using TMPro;
using UnityEngine;

public sealed class PopupMerchant : Popup
{
    public override bool allowAutoClose => true;
}
