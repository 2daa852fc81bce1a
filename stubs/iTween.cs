// A stand-in for the iTween plug-in: MoveTo slides the object frame by frame.
using UnityEngine;

public class iTween : MonoBehaviour {
	Vector3 from, to;
	float start, time;

	public static void MoveTo(GameObject target, Vector3 position, float time) {
		iTween tween = target.GetComponent<iTween>() ?? target.AddComponent<iTween>();
		tween.from = target.transform.position;
		tween.to = position;
		tween.start = Time.time;
		tween.time = time;
		tween.enabled = true;
	}

	void Update() {
		float k = System.Math.Min((Time.time - start) / time, 1);
		transform.position = new Vector3(from.x + (to.x - from.x) * k, from.y + (to.y - from.y) * k, from.z + (to.z - from.z) * k);
		enabled = k < 1;
	}
}
