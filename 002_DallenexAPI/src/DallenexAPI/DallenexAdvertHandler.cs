using UnityEngine;

namespace DallenexAPI {
	/// <summary>
	/// Loads the service's adverts. The service has none to offer, so OnAdvertLoaded is not raised.
	/// </summary>
	public class DallenexAdvertHandler {
		public delegate void AdvertLoaded(Advert advert);

		public event AdvertLoaded OnAdvertLoaded;

		public void PreloadNow() {}

		/// <summary>A blank object for the advert's art.</summary>
		public GameObject GetAdvert(Advert advert) {
			return new GameObject("Advert");
		}
	}
}
