/*
 * Moves focus between the "NoMore" point on the left and the "Continue" point on the right. The
 * base fills directionChange, Right on NoMore selects Continue, Left on Continue selects NoMore,
 * and the move is cleared.
 */
using System.Collections.Generic;
using UnityEngine;
using ModalityMenuFramework;

public class BonusInfoMenuSelector : MenuSelector
{
    static Dictionary<string, int> _buttonToDirection;

    protected override void UpdateDirection()
    {
        base.UpdateDirection();

        // Routing only happens when the base detected a move.
        if (directionChange != DirectionChange.NONE)
        {
            // Vertical moves and outward horizontal moves do nothing, and an id other than these
            // two does nothing.
            switch (currentPoint.id)
            {
                case "NoMore":

                    switch (directionChange)
                    {
                        case DirectionChange.LEFT:

                            break;

                        case DirectionChange.RIGHT:

                            ChangePoint(GetPointById("Continue"));

                            break;

                        case DirectionChange.UP:

                            break;

                        case DirectionChange.DOWN:

                            break;
                    }

                    break;

                case "Continue":

                    switch (directionChange)
                    {
                        case DirectionChange.LEFT:

                            ChangePoint(GetPointById("NoMore"));

                            break;

                        case DirectionChange.RIGHT:

                            break;

                        case DirectionChange.UP:

                            break;

                        case DirectionChange.DOWN:

                            break;
                    }

                    break;
            }

            // Cleared after routing, so one move does not fire again.
            directionChange = DirectionChange.NONE;
        }
    }
}
