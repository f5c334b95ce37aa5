using UnityEngine;
using Xunit;

// The engine's state is static: tests run one at a time, each on a fresh scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Scene {
	protected Scene() {
		// Every test starts at level 0 with these settings, since earlier tests change them.
		Application.LoadLevel(0);
		Application.quitting = false;
		Application.platform = RuntimePlatform.LinuxPlayer;
		Input.held.Clear();
		Input.axes.Clear();
		Time.timeScale = 1;
		Screen.lockCursor = false;
		// Tests assert that these two layers toggle, so each starts colliding.
		Physics.IgnoreLayerCollision(8, 11, false);
		LayerMask.layers["Paw"] = 8;
		LayerMask.layers["PhysObj"] = 11;
	}

	protected static GameObject Make(string name, string tag = "Untagged") => new GameObject(name) { tag = tag };

	protected static void Run(int frames, System.Action physics = null) {
		for (var i = 0; i < frames; i++) Engine.Frame(physics);
	}
}
