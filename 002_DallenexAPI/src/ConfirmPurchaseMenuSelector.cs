using System.Collections.Generic;
using UnityEngine;
using ModalityMenuFramework;

/// <summary>
/// Yes/No purchase confirmation with Yes on the left and No on the right. Only horizontal input
/// moves focus.
/// </summary>
public class ConfirmPurchaseMenuSelector : MenuSelector
{
    static Dictionary<string, int> _buttonToDirection;

    protected override void UpdateDirection()
    {
        base.UpdateDirection();

        // Vertical input and unknown point ids leave focus unchanged.
        if (directionChange != DirectionChange.NONE)
        {
            switch (currentPoint.id)
            {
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

            // Cleared so one input moves focus at most once, and not again on later updates.
            directionChange = DirectionChange.NONE;
        }
    }
}
