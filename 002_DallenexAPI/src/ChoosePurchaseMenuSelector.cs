/*
 * Moves focus for a three-point menu: "UnlockCoins" on the left and "UnlockGems" on the right in
 * one row, with "Cancel" below them. After base.UpdateDirection fills directionChange, the
 * override moves focus by the current point's id and then clears the move. The links are not
 * symmetric, because Up from Cancel always lands on UnlockCoins.
 */
using System.Collections.Generic;
using UnityEngine;
using ModalityMenuFramework;

public class ChoosePurchaseMenuSelector : MenuSelector
{
    static Dictionary<string, int> _buttonToDirection;

    protected override void UpdateDirection()
    {
        base.UpdateDirection();

        // With no move reported, focus is left alone.
        if (directionChange != DirectionChange.NONE)
        {
            switch (currentPoint.id)
            {
                // From UnlockCoins, Right goes to UnlockGems and Down goes to Cancel. Left and Up
                // do nothing.
                case "UnlockCoins":

                    switch (directionChange)
                    {
                        case DirectionChange.LEFT:

                            break;

                        case DirectionChange.RIGHT:

                            ChangePoint(GetPointById("UnlockGems"));

                            break;

                        case DirectionChange.UP:

                            break;

                        case DirectionChange.DOWN:

                            ChangePoint(GetPointById("Cancel"));

                            break;
                    }

                    break;

                // From UnlockGems, Left goes back to UnlockCoins and Down goes to Cancel.
                case "UnlockGems":

                    switch (directionChange)
                    {
                        case DirectionChange.LEFT:

                            ChangePoint(GetPointById("UnlockCoins"));

                            break;

                        case DirectionChange.RIGHT:

                            break;

                        case DirectionChange.UP:

                            break;

                        case DirectionChange.DOWN:

                            ChangePoint(GetPointById("Cancel"));

                            break;
                    }

                    break;

                // Up goes to UnlockCoins whichever point Down came from. For example, UnlockGems →
                // Down → Cancel → Up ends on UnlockCoins, not UnlockGems.
                case "Cancel":

                    switch (directionChange)
                    {
                        case DirectionChange.LEFT:

                            break;

                        case DirectionChange.RIGHT:

                            break;

                        case DirectionChange.UP:

                            ChangePoint(GetPointById("UnlockCoins"));

                            break;

                        case DirectionChange.DOWN:

                            break;
                    }

                    break;
            }

            // Cleared so one move changes focus once.
            directionChange = DirectionChange.NONE;
        }
    }
}
