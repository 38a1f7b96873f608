using UnityEngine;

namespace ModalityMenuFramework
{
	/// <summary>
	/// One item a MenuSelector can highlight, found among the selector's children. leftPos and rightPos
	/// mark where the pointers stand beside it; type says which of the two show.
	/// </summary>
	public class MenuSelectorPoint : MonoBehaviour
	{
		public string id;
		public GameObject leftPos;
		public GameObject rightPos;
		public MenuSelectorPointType type;

		/// <summary>A hidden item cannot be highlighted.</summary>
		public bool IsActive()
		{
			return gameObject.activeInHierarchy;
		}
	}
}
