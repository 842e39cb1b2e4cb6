/*
 * Base for mission requirements. It exposes observable progress and completion, which Initialize
 * resets to 0 and false. Subclasses supply the Start/End tracking, the text and the icons.
 * Sacrifice and GetSacrificeText throw unless a subclass overrides them.
 */
using System;
using UnityEngine;

public abstract class Requirement : ScriptableObject {
    [NonSerialized] public Observable<float> progress = new Observable<float>();
    [NonSerialized] public Observable<bool> isCompleted = new Observable<bool>();

	public virtual void Initialize() {
		progress.Initialize(0);
		isCompleted.Initialize(false);
	}

	public abstract void Start();
	public abstract void End();
	public abstract string GetDescription();
	public abstract Sprite GetIconSmall();
	public abstract Sprite GetIconLarge();
	public virtual void Sacrifice() {
		throw new NotImplementedException();
	}
	public virtual string GetSacrificeText() {
		throw new NotImplementedException();
	}
}
