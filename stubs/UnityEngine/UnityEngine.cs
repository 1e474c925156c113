// Stand-in for the Unity engine: only what the project's code calls. The screen is blank, and
// PNG encoding is done by BigGustave.
using System.IO;
using BigGustave;

namespace UnityEngine
{
	public class Object
	{
	}

	public class MonoBehaviour : Object
	{
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public sealed class WaitForEndOfFrame
	{
	}

	public static class Application
	{
		public static string persistentDataPath => Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "persistentDataPath")).FullName;
	}

	public static class Screen
	{
		public static int width => 640;
		public static int height => 360;
	}

	public static class GUIUtility
	{
		public static string systemCopyBuffer { get; set; }
	}

	public class Texture2D : Object
	{
		readonly int width, height;

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		// The screen is blank, so the texture keeps its black pixels.
		public void ReadPixels(Rect source, int destX, int destY)
		{
		}

		public void Apply()
		{
		}

		public byte[] EncodeToPNG()
		{
			return PngBuilder.Create(width, height, false).Save();
		}
	}

	public static class ScreenCapture
	{
		// Writes the blank screen as a PNG; a relative file name is taken under persistentDataPath.
		public static void CaptureScreenshot(string filename)
		{
			File.WriteAllBytes(Path.Combine(Application.persistentDataPath, filename), new Texture2D(Screen.width, Screen.height).EncodeToPNG());
		}
	}
}
