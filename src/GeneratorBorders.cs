/*
 * Groups the active, inactive and pressed sprites, editable in the Inspector.
 */
using System;
using UnityEngine;

[Serializable]
public struct GeneratorBorders {
    public Sprite active;
    public Sprite inactive;
    public Sprite pressed;
}
