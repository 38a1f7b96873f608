using System;

namespace DallenexAPI {
	/// <summary>
	/// What a game adds to the overlay: texts, switches, rank sprites, and how ghosts and PvP
	/// matches are played.
	/// </summary>
	public abstract class DallenexExtension : IGhostHandler {
		public virtual bool FacebookEnabled() {
			return true;
		}

		public virtual bool AllowGuests() {
			return true;
		}

		public virtual string GetRegisterIntroText() {
			return String.Empty;
		}

		public virtual string GetWelcomeIntroText() {
			return String.Empty;
		}

		public virtual string GetFacebookIntroText() {
			return String.Empty;
		}

		public virtual GeekSpriteReference GetSpriteForRank(User user) {
			return null;
		}

		/// <summary>The logged-in user's experience, or 0.</summary>
		public virtual int GetWorldChallengeRating() {
			DallenexClientAPI client = DallenexClientAPI.instance;
			return client != null && client.isLoggedIn ? client.userManager.localUser.progress.exp : 0;
		}

		/// <summary>Enabled unless a game says otherwise; reason is the text the overlay shows.</summary>
		public virtual bool IsEnabled(out string reason) {
			reason = String.Empty;
			return true;
		}

		public virtual void OnLoginStateChanged(DallenexClientAPI.LoginChangeState change) {}

		public virtual void AdvertClicked(Advert advert) {}

		public abstract void PlayGhost(Ghost ghost);
		public abstract void GhostComplete(Ghost ghost, bool didWin);
		public abstract string GhostReward(Ghost ghost);
		public abstract void PlayPvP(PvP pvp);
		public abstract void PvPComplete(PvP pvp, bool didWin);
		public abstract string PvPReward(PvP pvp);
	}
}
