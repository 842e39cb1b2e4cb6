/*
 * Reusable message popup: callers set the header and body with Initialize, and another popup can
 * replace it.
 */
using TMPro;
using UnityEngine;

public sealed class PopupGeneric : Popup
{
    [SerializeField] private TextMeshPro HeaderLabel = default;
    [SerializeField] private TextMeshPro MessageLabel = default;

    public override bool allowAutoClose => true;

    public void Initialize(string header, string message)
    {
        HeaderLabel.text = header;
        MessageLabel.text = message;
    }
}
