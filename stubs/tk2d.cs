// Stand-in for 2D Toolkit: the UI camera, sprites, text meshes and buttons. Press and Release are the
// host's: they raise a shown button's events as a finger would. Nothing is drawn.
using UnityEngine;

public class tk2dCamera : MonoBehaviour {
	public Camera ScreenCamera { get { return GetComponent<Camera>(); } }
}

public class tk2dSprite : MonoBehaviour {
	public int spriteId;
	public Color color = Color.white;
	public void SetSprite(int newSpriteId) { spriteId = newSpriteId; }
}

public class tk2dTextMesh : MonoBehaviour {
	public Color color = Color.white, color2 = Color.white;
	public bool useGradient;
}

public class tk2dButton : MonoBehaviour {
	public delegate void ButtonHandlerDelegate(tk2dButton source);
	public event ButtonHandlerDelegate ButtonDownEvent, ButtonUpEvent, ButtonPressedEvent;

	public void Press() {
		if (!gameObject.activeInHierarchy) return;
		if (ButtonDownEvent != null) ButtonDownEvent(this);
	}

	public void Release() {
		if (!gameObject.activeInHierarchy) return;
		if (ButtonUpEvent != null) ButtonUpEvent(this);
		if (ButtonPressedEvent != null) ButtonPressedEvent(this);
	}
}
