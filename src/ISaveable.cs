/// <summary>
/// The constraint limits the model to SaveableModel or its subclasses.
/// </summary>
public interface ISaveable<T> where T : SaveableModel {
	// PURPOSE: Implementing class can be saved
	T model { get; }
    // PURPOSE: Has saved it impact on next play session? 
    bool isChangeResistant { get; }
    // PURPSOE: Get the filename fo the saved JSON
	string GetSaveFileName ();
}
