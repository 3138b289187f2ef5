// Stand-in for the NGUI widgets that src/ names. The host delivers NGUI's OnPress(bool) and OnClick
// messages to a tapped object.
using UnityEngine;

public class UIButtonColor : MonoBehaviour { }

public class UIButton : UIButtonColor { }

public class UITexture : MonoBehaviour {
	public Material material;
	public Shader shader;
}

public class EventDelegate { }
