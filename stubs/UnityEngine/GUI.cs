// Stand-in for Unity's immediate-mode GUI (GUI, GUIStyle, GUIUtility): nothing is drawn; each call is
// recorded for the frame, and a button answers this frame's click.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public class GUIStyleState
	{
		public Texture2D background;
		public Color textColor;
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
		public GUIStyleState onNormal = new GUIStyleState();
		public GUIStyleState hover = new GUIStyleState();
		public GUIStyleState onHover = new GUIStyleState();
		public TextAnchor alignment;
		public Font font;

		public static GUIStyle none { get { return new GUIStyle(); } }
	}

	/// <summary>One thing drawn this frame: its kind ("Label", "Box", "Button", "Texture"), where, and its text or texture name.</summary>
	public class GUIRecord
	{
		public string kind;
		public Rect rect;
		public string text;
		public GUIStyle style;

		public override string ToString() { return kind + " " + rect + " " + text; }
	}

	public static class GUI
	{
		/// <summary>What OnGUI drew in the last frame, in order.</summary>
		public static readonly List<GUIRecord> drawn = new List<GUIRecord>();
		internal static Vector2? click;
		private static Vector2 rotationPivot;
		private static float rotation;

		private static void record(string kind, Rect position, string text, GUIStyle style)
		{
			if (rotation != 0)
			{
				// GUIUtility.RotateAroundPivot by a quarter turn: record where the rect lands on screen.
				float dx = position.x - rotationPivot.x, dy = position.y - rotationPivot.y;
				if (rotation > 0) position = new Rect(rotationPivot.x - dy - position.height, rotationPivot.y + dx, position.height, position.width);
				else position = new Rect(rotationPivot.x + dy, rotationPivot.y - dx - position.width, position.height, position.width);
			}
			drawn.Add(new GUIRecord { kind = kind, rect = position, text = text ?? "", style = style });
		}

		public static void Label(Rect position, string text, GUIStyle style) { record("Label", position, text, style); }

		public static void Box(Rect position, string text, GUIStyle style) { record("Box", position, text, style); }

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			record("Button", position, text, style);
			if (click.HasValue && position.Contains(click.Value))
			{
				click = null;
				return true;
			}
			return false;
		}

		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode = ScaleMode.StretchToFill, bool alphaBlend = true, float imageAspect = 0)
		{
			if (image == null)
			{
				Debug.LogWarningOnce("GUI.DrawTexture: texture is null");
				return;
			}
			record("Texture", position, image.name, null);
		}

		internal static void BeginFrame()
		{
			drawn.Clear();
			rotation = 0;
		}

		internal static void Rotate(float angle, Vector2 pivot)
		{
			rotation += angle;
			rotationPivot = pivot;
		}
	}

	public static class GUIUtility
	{
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint) { GUI.Rotate(angle, pivotPoint); }
	}
}
