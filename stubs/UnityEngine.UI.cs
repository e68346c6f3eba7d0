// Stand-in for the Unity engine's UI (UnityEngine.UI): Text, Image and Slider as plain holders
// of what the scripts set; nothing is drawn.

namespace UnityEngine.UI {

	public class Graphic : MonoBehaviour {

		// The object's RectTransform (objects made for UI have one as their transform).
		public RectTransform rectTransform {
			get { return transform as RectTransform; }
		}
	}

	public class MaskableGraphic : Graphic {
	}

	public class Text : MaskableGraphic {
		public string text = "";
	}

	public class Image : MaskableGraphic {
		public Sprite sprite;
		[SerializeField] float m_FillAmount = 1f;

		// Kept in 0..1, as the engine does.
		public float fillAmount {
			get { return m_FillAmount; }
			set { m_FillAmount = Mathf.Clamp01 (value); }
		}
	}

	public class Selectable : MonoBehaviour {
	}

	// value stays between minValue and maxValue.
	public class Slider : Selectable {
		[SerializeField] float m_MinValue = 0f;
		[SerializeField] float m_MaxValue = 1f;
		[SerializeField] float m_Value = 0f;

		public float minValue {
			set { m_MinValue = value; this.value = m_Value; }
		}

		public float maxValue {
			set { m_MaxValue = value; this.value = m_Value; }
		}

		public float value {
			get { return m_Value; }
			set { m_Value = Mathf.Clamp (value, m_MinValue, m_MaxValue); }
		}
	}
}
