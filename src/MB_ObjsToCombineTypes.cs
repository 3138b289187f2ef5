/// <summary>
/// Chooses which objects qualify for combining: prefabs, scene objects, or either.
/// </summary>
public enum MB_ObjsToCombineTypes
{
	prefabOnly,
	sceneObjOnly,
	dontCare
}
