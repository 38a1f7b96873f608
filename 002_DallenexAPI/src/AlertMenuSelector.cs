/*
 * Moves focus for an alert that shows either one "OK" point or a "Yes"/"No" pair. Once
 * base.UpdateDirection has set directionChange, the override routes it by the current point's id
 * and then clears it. Only the horizontal moves between Yes and No change focus.
 */
using System.Collections.Generic;
using UnityEngine;
using ModalityMenuFramework;

public class AlertMenuSelector : MenuSelector
{
    static Dictionary<string, int> _buttonToDirection;

    protected override void UpdateDirection()
    {
        base.UpdateDirection();

        // The routing only runs when the base reported a move.
        if (directionChange != DirectionChange.NONE)
        {
            switch (currentPoint.id)
            {
                // OK has no neighbour in any direction, so every move keeps focus on it.
                case "OK":

                    switch (directionChange)
                    {
                        case DirectionChange.LEFT:

                            break;

                        case DirectionChange.RIGHT:

                            break;

                        case DirectionChange.UP:

                            break;

                        case DirectionChange.DOWN:

                            break;
                    }

                    break;

                // Yes and No sit side by side. Right goes from Yes to No, and Left comes back;
                // every other move keeps focus.
                case "Yes":

                    switch (directionChange)
                    {
                        case DirectionChange.LEFT:

                            break;

                        case DirectionChange.RIGHT:

                            ChangePoint(GetPointById("No"));

                            break;

                        case DirectionChange.UP:

                            break;

                        case DirectionChange.DOWN:

                            break;
                    }

                    break;

                case "No":

                    switch (directionChange)
                    {
                        case DirectionChange.LEFT:

                            ChangePoint(GetPointById("Yes"));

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

            // Cleared so the same move is not applied twice.
            directionChange = DirectionChange.NONE;
        }
    }
}
