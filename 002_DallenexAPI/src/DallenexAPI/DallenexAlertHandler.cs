using System.Collections.Generic;
using UnityEngine;

namespace DallenexAPI {
	/// <summary>
	/// Shows queued alerts one at a time: each slides to openPosition, stays its lifeTime, slides
	/// back to closedPosition and is destroyed.
	/// </summary>
	public class DallenexAlertHandler {
		public Vector3 openPosition;
		public Vector3 closedPosition;

		private readonly Queue<DallenexAlert> alerts = new Queue<DallenexAlert>();
		private float shown;

		public void Enqueue(DallenexAlert alert) {
			alerts.Enqueue(alert);
		}

		public void Update(float deltaTime) {
			if (alerts.Count == 0) return;
			DallenexAlert alert = alerts.Peek();
			shown += deltaTime;
			bool open = shown < alert.lifeTime;
			Vector3 target = open ? openPosition : closedPosition;
			alert.transform.position += (target - alert.transform.position) * 0.2f;
			if (!open && (alert.transform.position - closedPosition).magnitude < 0.01f) {
				alerts.Dequeue();
				Object.Destroy(alert.gameObject);
				shown = 0f;
			}
		}

		public void ClearAll() {
			while (alerts.Count > 0) Object.Destroy(alerts.Dequeue().gameObject);
			shown = 0f;
		}
	}
}
