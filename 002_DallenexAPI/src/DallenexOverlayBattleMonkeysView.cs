/*
 * Fills a player-stats overlay when it is opened. It shows the local user's name and rating, the
 * current and next rank with gradient colours, the score thresholds, and played, won, win
 * percentage, streak, kills and damage totals. Opened works out the progress-bar fraction into
 * barPer, and Start later pushes it to the bar, so the bar shows the computed value only if Opened
 * has already run. While the view is enabled it listens to the menu selector, and choosing "Back"
 * closes the overlay.
 */
using UnityEngine;
using DallenexAPI;

public class DallenexOverlayBattleMonkeysView : BaseDallenexView
{
    public tk2dTextMesh username;
    public tk2dTextMesh rank1;
    public tk2dTextMesh rank2;
    public tk2dTextMesh scoreLabel;
    public tk2dTextMesh scoreCurLabel;
    public tk2dTextMesh scoreNextLabel;
    public tk2dTextMesh playedLabel;
    public tk2dTextMesh wonLabel;
    public tk2dTextMesh wonPerLabel;
    public tk2dTextMesh streakLabel;
    public tk2dTextMesh killsLabel;
    public tk2dTextMesh damageLabel;
    public UIMaskQuad progBar;
    public tk2dSprite rankIcon;
    public MenuSelector menuSelector;

    /// <summary>
    /// Fraction of the way from the current rank's score to the next rank's, set in Opened and
    /// applied in Start.
    /// </summary>
    private float barPer;

    //---------------------------------
    // PUBLIC METHODS
    //---------------------------------	
    public override void Opened()
    {
        base.Opened();

        PlayerProfile profile = PlayerProfile.GetInstance();

        username.text = DallenexClientAPI.instance.userManager.localUser.GetPresentableName();
        username.Commit();

        scoreLabel.text = profile.rating.ToString();
        scoreLabel.Commit();

        // GetRankLevel returns the highest rank whose requiredScore the rating meets.
        Rank curRank = Jungle.GetInstance().GetRankLevel(profile.rating);
        // Takes the entry at index curRank.id as the next rank, so the following rank is only
        // picked if rank ids equal array position plus one.
        Rank nextRank = GameSettings.instance.definition.rankLevels[curRank.id];
        rankIcon.spriteId = rankIcon.GetSpriteIdByName("Rank_" + curRank.id);

        rank1.text = curRank.name.ToUpper();
        rank1.useGradient = true;
        // Gradient bands by id: up to 4 use the first pair of colours, 5 to 7 the second, anything
        // higher the third.
        if (curRank.id <= 4)
        {
            rank1.color = Rank.rank1Col1;
            rank1.color2 = Rank.rank1Col2;
        }
        else if (curRank.id <= 7)
        {
            rank1.color = Rank.rank2Col1;
            rank1.color2 = Rank.rank2Col2;
        }
        else
        {
            rank1.color = Rank.rank3Col1;
            rank1.color2 = Rank.rank3Col2;
        }
        rank1.Commit();

        rank2.text = nextRank.name.ToUpper();
        rank2.useGradient = true;
        // The same banding as rank1, applied to the next rank's id.
        if (nextRank.id <= 4)
        {
            rank2.color = Rank.rank1Col1;
            rank2.color2 = Rank.rank1Col2;
        }
        else if (nextRank.id <= 7)
        {
            rank2.color = Rank.rank2Col1;
            rank2.color2 = Rank.rank2Col2;
        }
        else
        {
            rank2.color = Rank.rank3Col1;
            rank2.color2 = Rank.rank3Col2;
        }
        rank2.Commit();

        scoreCurLabel.text = curRank.requiredScore.ToString();
        scoreCurLabel.Commit();
        // At the final rank there is no further threshold to show, so the label is left blank.
        if (nextRank.isFinalRank)
        {
            scoreNextLabel.text = string.Empty;
        }
        else
        {
            scoreNextLabel.text = nextRank.requiredScore.ToString();
        }
        scoreNextLabel.Commit();

        // Multiplying by 1f forces float division; for example, rating 1250 between thresholds
        // 1000 and 1500 gives 250 / 500 = 0.5.
        barPer = (profile.rating - curRank.requiredScore) * 1f / (nextRank.requiredScore - curRank.requiredScore) ;
        // Keeps a sliver of bar visible even right at a rank boundary, where the fraction would be
        // 0.
        if(barPer < 0.01f)
        {
            barPer = 0.01f;        
        }
        
        // Concatenating with an empty string turns the integer count into text.
        playedLabel.text = profile.played + string.Empty;
        playedLabel.Commit();
        wonLabel.text = profile.won + string.Empty;
        wonLabel.Commit();
        // Guards against dividing by zero before any game is played, showing "-" instead.
        if (profile.played > 0)
        {
            // Format "0.##" keeps up to two decimals and drops trailing zeros: 3 won of 7 gives
            // "42.86%", 1 of 2 gives "50%".
            wonPerLabel.text = string.Format("{0:0.##}", profile.won * 1f / (profile.played * 1f) * 100f) + "%";
        }
        else
        {
            wonPerLabel.text = "-";
        }
        wonPerLabel.Commit();
        streakLabel.text = profile.streak.ToString();
        streakLabel.Commit();
        killsLabel.text = profile.kills.ToString();
        killsLabel.Commit();
        // "n0" adds group separators and no decimals, so 12345 shows as "12,345" in cultures that
        // use commas.
        damageLabel.text = string.Format("{0:n0}", profile.damageDealt);
        damageLabel.Commit();
    }

    /// <summary>
    /// Subscribed on enable and removed in OnDisable so a disabled view does not react to menu
    /// choices.
    /// </summary>
    void OnEnable()
    {
        menuSelector.onSelectMenuItem += OnSelectMenuItem;
    }

    void OnDisable()
    {
        menuSelector.onSelectMenuItem -= OnSelectMenuItem;
    }

    //---------------------------------
    // EVENT HANDLERS
    //---------------------------------
    private void OnSelectMenuItem(string itemId)
    {
        if (itemId == "Back")
        {
            DallenexOverlay.Close();
        }
    }

    // Use this for initialization
    void Start()
    {
        // Runs once after enable; it reads whatever barPer holds at that moment.
        progBar.UpdateValue(barPer);
    }
}
