// Stand-in for 2D Toolkit's sprite collection: art only, nothing to keep.
using UnityEngine;

public class tk2dSpriteCollectionData : MonoBehaviour
{
}
