// A plain stand-in of the Unity engine (not the engine): the engine's services as the scripts call them.
// The host (the start or a test) sets their state: input, the frame step, the platform, layers and clicks.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	// Held buttons stay until released; a button or key that went down or up lasts one frame.
	public static class Input {
		public static Dictionary<string, float> axes = new Dictionary<string, float>();
		public static HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();
		public static void Press(string name) { held.Add(name); down.Add(name); }
		public static void Release(string name) { held.Remove(name); up.Add(name); }
		public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var value) ? value : 0;
		public static bool GetButton(string buttonName) => held.Contains(buttonName);
		public static bool GetButtonDown(string buttonName) => down.Contains(buttonName);
		public static bool GetButtonUp(string buttonName) => up.Contains(buttonName);
		public static bool GetKeyDown(string name) => down.Contains(name);
	}

	public static class Time {
		public static float step = 0.02f, fixedDeltaTime = 0.02f, timeScale = 1, time;
		public static float deltaTime => step * timeScale;
	}

	public static class Screen {
		public static int width = 1024, height = 768;
		public static bool lockCursor, showCursor = true;
	}

	public enum RuntimePlatform { OSXPlayer, WindowsPlayer, LinuxPlayer, WindowsEditor }

	// Quit is recorded and the process goes on; a level load ends the scene and records the level.
	public static class Application {
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static int loadedLevel;
		public static bool quitting;
		public static void Quit() => quitting = true;

		public static void LoadLevel(int index) {
			loadedLevel = index;
			foreach (var g in GameObject.scene.ToArray()) Object.Destroy(g);
		}
	}

	public struct Rect {
		public Rect(float x, float y, float width, float height) { }
	}

	public class GUIStyle { }

	// The lines drawn in the last frame, for the host to show; a button is clicked once by its text.
	public static class GUI {
		public static List<string> screen = new List<string>();
		public static string clicked;
		public static void Box(Rect position, Texture2D image, GUIStyle style) => screen.Add("[" + image?.name + "]");
		public static void Label(Rect position, string text, GUIStyle style) => screen.Add(text);

		public static bool Button(Rect position, string text) {
			screen.Add("[" + text + "]");
			if (clicked != text) return false;
			clicked = null;
			return true;
		}
	}

	public static class Physics {
		static HashSet<(int, int)> ignored = new HashSet<(int, int)>();
		public static bool GetIgnoreLayerCollision(int layer1, int layer2) => ignored.Contains((layer1, layer2));

		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore) {
			if (ignore) ignored.Add((layer1, layer2));
			else ignored.Remove((layer1, layer2));
		}
	}

	public static class LayerMask {
		public static Dictionary<string, int> layers = new Dictionary<string, int>();
		public static int NameToLayer(string layerName) => layers.TryGetValue(layerName, out var layer) ? layer : -1;
	}

	public static class Debug {
		public static void Log(object message) => Console.Error.WriteLine(message);
	}

	public static class Random {
		static System.Random random = new System.Random();
		public static int Range(int min, int max) => random.Next(min, max);
	}
}
