// Stand-in for NGUI 2's widgets (UIWidget, UILabel, UITexture, sprites, UISlider, UIGrid, UIRoot,
// UIDragPanelContents): they keep what they show, and the text screen prints it. As in NGUI 2, a
// widget's size is its transform's scale.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public enum Pivot
	{
		Center,
		Bottom,
	}

	public Color color = Color.white;
	public Pivot pivot = Pivot.Center;
	public int depth;
	public Material material;

	internal override string Describe()
	{
		return Show(null);
	}

	// What the widget shows, followed by its colour when that is not white.
	internal string Show(string what)
	{
		string tint = color.r == 1 && color.g == 1 && color.b == 1 && color.a == 1 ? null : color.ToString();
		return what == null ? tint : tint == null ? what : what + " " + tint;
	}
}

public class UILabel : UIWidget
{
	public string text = "";

	internal override string Describe()
	{
		return Show("\"" + text + "\"");
	}
}

public class UITexture : UIWidget
{
	public Texture mainTexture
	{
		get { return material == null ? null : material.mainTexture; }
		set
		{
			if (material == null) material = new Material(Shader.Find("Unlit/Transparent Colored"));
			material.mainTexture = value;
		}
	}

	internal override string Describe()
	{
		return Show(mainTexture == null ? null : "[" + mainTexture.name + "]");
	}
}

public class UISprite : UIWidget
{
}

public class UISlicedSprite : UISprite
{
}

public class UISlider : MonoBehaviour
{
	public float sliderValue = 1f;

	internal override string Describe()
	{
		return "slider " + sliderValue.ToString("F2");
	}
}

// Lays the active children out in cells, left to right, maxPerLine to a row (0: one row).
public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public int maxPerLine;
	public bool repositionNow;

	void Update()
	{
		if (!repositionNow) return;
		repositionNow = false;
		int i = 0;
		foreach (Transform t in transform)
		{
			if (!t.gameObject.activeSelf) continue;
			int x = maxPerLine > 0 ? i % maxPerLine : i;
			int y = maxPerLine > 0 ? i / maxPerLine : 0;
			t.localPosition = new Vector3(x * cellWidth, -y * cellHeight, t.localPosition.z);
			i++;
		}
	}
}

// Scales the UI so that one unit is one pixel of the screen's height.
public class UIRoot : MonoBehaviour
{
	public static int screenWidth { get { return Screen.width; } }

	void Update()
	{
		float s = 2f / Screen.height;
		transform.localScale = new Vector3(s, s, s);
	}
}

public class UIDragPanelContents : MonoBehaviour
{
}
