/*
 * HTTP request progress states: Waiting at zero by default, Reading, then Done.
 */
using UnityEngine;

namespace HTTP {
	public enum RequestState {
		Waiting,
		Reading,
		Done
	}
}
