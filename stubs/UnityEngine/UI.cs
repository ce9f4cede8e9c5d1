// Stand-in for Unity's UI and TextMeshPro components: nothing is drawn, the values are held.
using UnityEngine;

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public float fillAmount = 1;
		public Sprite sprite;
	}

	public class Slider : Behaviour
	{
		public float value;
	}

	public class Toggle : Behaviour
	{
		public bool isOn;
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
	}
}

namespace TMPro
{
	public class TMP_Text : Behaviour
	{
		public string text = "";

		public void SetText(string sourceText) => text = sourceText;
	}

	public class TextMeshProUGUI : TMP_Text { }

	public class TextMeshPro : TMP_Text
	{
		public float fontSize = 36;
		public Color color = Color.white;
	}

	public class TMP_Dropdown : Behaviour
	{
		public int value;
	}

	public class TMP_InputField : Behaviour
	{
		public string text = "";
	}
}
