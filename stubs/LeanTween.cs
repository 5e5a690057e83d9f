// Stand-in for the LeanTween tween library: scale and alpha only, tweened linearly from the current
// value to the target, frame by frame, by the engine stand-in's loop.
using UnityEngine;
using UnityEngine.UI;

public static class LeanTween {
	public static void scale(GameObject gameObject, Vector3 to, float time) {
		var t = gameObject.transform;
		var from = t.localScale;
		Tween(time, k => t.localScale = new Vector3(from.x + (to.x - from.x) * k, from.y + (to.y - from.y) * k, from.z + (to.z - from.z) * k));
	}

	// Tweens the alpha of the UI graphic on that RectTransform.
	public static void alpha(RectTransform rectTransform, float to, float time) {
		var g = rectTransform.GetComponent<Graphic>();
		float from = g.alpha;
		Tween(time, k => g.alpha = from + (to - from) * k);
	}

	static void Tween(float time, System.Action<float> set) {
		float start = Time.time;
		Engine.EachFrame.Add(() => {
			float k = System.Math.Min(1, (Time.time - start) / time);
			set(k);
			return k < 1;
		});
	}
}
