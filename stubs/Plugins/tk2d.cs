// Stand-in for 2D Toolkit (tk2d): sprites keep their colour, scale and sprite name, text meshes their
// text, and buttons hit-test the touches against their box collider through their camera.
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour {
	public Color color = Color.white;
	public Vector3 scale = Vector3.one;
}

public class tk2dSprite : tk2dBaseSprite {
	public string spriteName = "";
	public void SetSprite(string name) => spriteName = name;
}

public class tk2dTiledSprite : tk2dBaseSprite {
	public Vector2 dimensions;
}

public class tk2dTextMesh : MonoBehaviour {
	public string text = "";
	/// <summary>Builds the mesh in tk2d; here there is no mesh to build.</summary>
	public void Commit() { }
}

public class tk2dButton : MonoBehaviour {
	public delegate void ButtonHandlerDelegate(tk2dButton source);
	public event ButtonHandlerDelegate ButtonDownEvent, ButtonUpEvent, ButtonPressedEvent;
	/// <summary>When unset: a camera on a parent, else the scene's orthographic camera.</summary>
	public Camera viewCamera;
	/// <summary>The finger that holds the button, -1 when none.</summary>
	public int finID = -1;

	void Start() {
		for (var t = transform; viewCamera == null && t != null; t = t.parent) viewCamera = t.gameObject.camera;
		if (viewCamera == null) foreach (var c in FindObjectsOfType<Camera>()) if (c.orthographic) { viewCamera = c; break; }
	}

	void Update() {
		for (int i = 0; i < Input.touchCount; i++) {
			var touch = Input.GetTouch(i);
			if (touch.phase == TouchPhase.Began && finID == -1 && Over(touch.position)) {
				finID = touch.fingerId;
				ButtonDownEvent?.Invoke(this);
			} else if (touch.fingerId == finID && (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)) {
				finID = -1;
				ButtonUpEvent?.Invoke(this);
				if (Over(touch.position)) ButtonPressedEvent?.Invoke(this);
			}
		}
	}

	bool Over(Vector2 screenPoint) {
		var box = GetComponent<BoxCollider>();
		if (!box || !box.enabled || viewCamera == null) return false;
		var p = viewCamera.ScreenToWorldPoint(screenPoint);
		var (min, max) = box.Bounds();
		return p.x > min.x && p.x < max.x && p.y > min.y && p.y < max.y;
	}
}
