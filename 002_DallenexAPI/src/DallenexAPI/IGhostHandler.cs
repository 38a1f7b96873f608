using UnityEngine;

/// <summary>
/// Even handler for a Ghost represented back to the game
/// </summary>
namespace DallenexAPI {
	/// <summary>
	/// Replays and live matches follow parallel flows: PlayGhost pairs with GhostComplete, PlayPvP
	/// with PvPComplete, each completion taking the same Ghost or PvP type as its play call. The
	/// reward getters return text only and take no win flag.
	/// </summary>
	public interface IGhostHandler {
		/// <summary>
		/// Call to play back a Ghost match.
		/// </summary>
		/// <param name="ghost">The Ghost point of view to playback.</param>
		void PlayGhost(Ghost ghost);
        /// <summary>
        /// Call once the Ghost match has be watched to completion
        /// </summary>
        /// <param name="ghost">The Ghost point of view for the match that just completed.</param>
        /// <param name="didWin">Should the player/opponent win the match or not. (on reaching zero hp)</param>
		void GhostComplete(Ghost ghost, bool didWin);
		/// <summary>
		/// Get a rewards message for this Ghost game.
		/// </summary>
		/// <param name="ghost">The Ghost point of view to get the rewards message from.</param>
		string GhostReward(Ghost ghost);

		/// <summary>
		/// Get the reward message from a PvP match
		/// </summary>
		/// <param name="pvp">The PvP point of view to get the rewards message from.</param>
		string PvPReward(PvP pvp);
        /// <summary>
        /// Call to enter an PvP match with an ongoing opponent.
        /// </summary>
        /// <param name="pvp">The PvP point of view to begin the match with.</param>
        void PlayPvP(PvP pvp);
        /// <summary>
        /// Call once an PvP match has be entered and completed
        /// </summary>
        /// <param name="pvp">The PvP point of view for the match that just completed.</param>
        /// <param name="didWin">Should the player/opponent win the match or not. (on reaching zero hp)</param>
        void PvPComplete(PvP pvp, bool didWin);
	}
}
