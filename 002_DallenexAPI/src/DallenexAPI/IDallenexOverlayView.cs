/*
 * Overlay view contract with open and close notifications and a parent GameObject.
 */
using UnityEngine;

namespace DallenexAPI {
	public interface IDallenexOverlayView {
		void Closed();
		void Opened();

		GameObject GetParent();
	}
}
