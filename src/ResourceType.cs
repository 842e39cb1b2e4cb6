/*
 * Two currencies; ViewHelper picks the blood icon only for BLOOD.
 */
using System;

[Serializable]
public enum ResourceType {
	BLOOD,
	INFLUENCE
}
