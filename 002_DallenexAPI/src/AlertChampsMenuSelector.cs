/*
 * Moves focus between the "Info" and "Later" points of a two-button menu. After the base class
 * writes the move into directionChange, Right on Info selects Later and Left on Later selects
 * Info. Then the move is cleared.
 */
using System.Collections.Generic;
using UnityEngine;
using ModalityMenuFramework;

public class AlertChampsMenuSelector : MenuSelector
{
    static Dictionary<string, int> _buttonToDirection;

    protected override void UpdateDirection()
    {
        base.UpdateDirection();

        // With no move this update, the override does nothing beyond the base call.
        if (directionChange != DirectionChange.NONE)
        {
            // Up and Down, Left on Info and Right on Later all leave focus in place.
            switch (currentPoint.id)
            {
                case "Info":
                    switch (directionChange)
                    {
                        case DirectionChange.LEFT:

                            break;

                        case DirectionChange.RIGHT:

                            ChangePoint(GetPointById("Later"));

                            break;

                        case DirectionChange.UP:

                            break;

                        case DirectionChange.DOWN:

                            break;
                    }

                    break;

                case "Later":

                    switch (directionChange)
                    {
                        case DirectionChange.LEFT:

                            ChangePoint(GetPointById("Info"));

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

            // Reset after routing, so the handled move does not repeat unless the base sets a new
            // one.
            directionChange = DirectionChange.NONE;
        }
    }
}
