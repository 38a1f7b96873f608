// Stand-in for the Dallenex online service's adverts (an ad service): it has none to offer, so
// OnAdvertLoaded is never raised. Compiled with the game, whose Advert it names.
using UnityEngine;

namespace DallenexAPI {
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
